/*
 * Collects a hotel booking request on a modal page: the day-before and day-after flags and the
 * email live on the view model, and the number of persons is picked with two tappable layouts that
 * act as a radio pair. The constructor makes the view model the binding context, clears the
 * persons choice and email, finds the named XAML controls and wires their handlers. Tapping an
 * option highlights it, dims the other and stores index 0 or 1. Booking validates the input, then
 * sends the stored user guid and the choices to the service, shows the reply and closes the page.
 */
using System;
using System.Linq;
using LORDEREL.service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORDEREL
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HotelBookingPage : ContentPage
    {

        private StackLayout delegateButton;
        private Label delegateButtonText;
        private StackLayout delegatePartnerButton;
        private Label delegatePartnerButtonText;

        private LORDEREL.view.model.HotelBookingPageViewModel vm;
        private Button bookButton;
        private Button dismissButton;

        public HotelBookingPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = vm = new LORDEREL.view.model.HotelBookingPageViewModel();
            // -1 means no persons option is chosen yet, and the book handler refuses to send while
            // it stays -1.
            vm.SelectedIndexNoPersons = -1;
            // Starts as an empty string, which the book handler treats as not entered; it calls
            // Equals on this value, so it must not be null.
            vm.Email = "";

            // These names must match x:Name values in the XAML, since the handlers are attached to
            // what is found here.
            bookButton = this.FindByName<Button>("BookButton");
            dismissButton = this.FindByName<Button>("DismissButton");
            dismissButton.Clicked += DismissButton_Clicked;
            bookButton.Clicked += BookButton_Clicked;

            delegateButton = this.FindByName<StackLayout>("DelegateButton");
            delegatePartnerButton = this.FindByName<StackLayout>("DelegatePartnerButton");
            delegateButtonText = this.FindByName<Label>("DelegateButtonLabel");
            delegatePartnerButtonText = this.FindByName<Label>("DelegatePartnerButtonLabel");

            // A StackLayout has no Clicked event, so a tap recognizer makes it behave as a button.
            delegateButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    DelegateButtonClickEventHandler();
                })
            });

            delegatePartnerButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    DelegatePartnerClickEventHandler();
                })
            });
        }

        private void DelegateButtonClickEventHandler()
        {
            selectButton(delegateButton, delegateButtonText);
            unselectButton(delegatePartnerButton, delegatePartnerButtonText);

             // Index 0 is the delegate alone and is sent as one person after the +1 in the book
             // handler.
             vm.SelectedIndexNoPersons = 0;
        }

        private void DelegatePartnerClickEventHandler()
        {
            selectButton(delegatePartnerButton, delegatePartnerButtonText);
            unselectButton(delegateButton, delegateButtonText);

            // Index 1 is sent as two persons.
            vm.SelectedIndexNoPersons = 1;
        }

        private void selectButton(StackLayout button,  Label buttonLabel)
        {
            // The resource key must exist in the application resources for this cast to succeed.
            button.BackgroundColor = (Color)Application.Current.Resources["PartnerProgramColor"];
            buttonLabel.TextColor = Color.White;
        }

        private void unselectButton(StackLayout button, Label buttonLabel)
        {
            button.BackgroundColor = (Color)Application.Current.Resources["LightRadioButtonColor"];
            buttonLabel.TextColor = Color.FromHex("#474a4f");
        }


        /// <summary>
        /// Checks run in order (date, persons, email present, email format) and the first failing
        /// one alerts and stops.
        /// </summary>
        private async void BookButton_Clicked(object sender, EventArgs e)
        {
            //checks if required fields are checked
            if (!vm.DayAfterSelected && !vm.DayBeforeSelected)
            {
                await DisplayAlert("Info", "You haven't selected any date.", "OK");
                return;
            }

            if (vm.SelectedIndexNoPersons == -1)
            {
                await DisplayAlert("Info", "You haven't selected number of persons.", "OK");
                return;
            }

            if (vm.Email.Equals(""))
            {
                await DisplayAlert("Info", "Please, enter your email.", "OK");
                return;
            }

            //checks if email is valid
            if (LORDEREL.model.User.IsValidEmail(vm.Email))
            {
                // Set before the network call and cleared on every path below.
                vm.IsBusy = true;

                //registeres request for booking accommodation
                if (App.Current.Properties.ContainsKey("guid"))
                {
                    // Without a stored guid no request is sent and no alert is shown; only the
                    // busy flag is reset.
                    Guid userId = (Guid)Application.Current.Properties["guid"];

                    //sends request to a server
                    String msg = await Service.SendHotelRequest(userId, vm.DayBeforeSelected, vm.DayAfterSelected, vm.SelectedIndexNoPersons + 1, vm.Email);

                    //handles the response from the server
                    if (!msg.Equals(""))
                    {
                        vm.IsBusy = false;
                        await DisplayAlert("Info", msg, "OK");
                        await Navigation.PopModalAsync();
                    }
                    else
                    {
                        vm.IsBusy = false;
                        await DisplayAlert("Info", "An error has occurred. Please, check your internet connection.", "OK");
                    }
                }                  
                else
                {
                    vm.IsBusy = false;
                }
            }
            else
            {
                await DisplayAlert("Info", "Please, enter valid email.", "OK");
                return;
            }
        }

        private async void DismissButton_Clicked(object sender, EventArgs e)
        {
            // Closes the modal without sending anything.
            await Navigation.PopModalAsync();
        }

    }
}
