/*
 * Lets the user pick one of two national night options, shows the pick as a highlighted button,
 * and sends a changed pick to the server when the page disappears. The constructor reads the saved
 * choice from the application properties, attaches tap commands to the two layouts and highlights
 * the saved option. The tap handlers swap the highlight and record 0 or 1. The disappearing
 * handler compares the current value with the one read at start, and only when they differ does it
 * store the value and call the service.
 */
using System;
using LORDEREL.service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORDEREL
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CongressAgenda : ContentPage
    {
        /// <summary>
        /// The two layouts work as a two-way radio pair, and each one is styled together with its
        /// label.
        /// </summary>
        private StackLayout delegateButton;
        private Label delegateButtonText;
        private StackLayout delegatePartnerButton;
        private Label delegatePartnerButtonText;

        /// <summary>
        /// Holds the value read at construction, so leaving the page without a change makes no
        /// server call.
        /// </summary>
        private int initialNationalNightPreference;
        /// <summary>
        /// -1 means no choice is saved, 0 the delegate option and 1 the partner option.
        /// </summary>
        private int nationalNightPreference;

        public CongressAgenda()
        {
            InitializeComponent();

            ((NavigationPage) Application.Current.MainPage).BarBackgroundColor =
                (Color) Application.Current.Resources["CongressAgendaColor"];
            ((NavigationPage) Application.Current.MainPage).BarTextColor = Color.White;

            if (Application.Current.Properties.ContainsKey("national_night_preference"))
            {
                nationalNightPreference = (int) Application.Current.Properties["national_night_preference"];
            }
            else
            {
                nationalNightPreference = -1;
            }
            
            initialNationalNightPreference = nationalNightPreference;

            this.Disappearing += CongressAgenda_Disappearing;

            delegateButton = this.FindByName<StackLayout>("DelegateButton");
            delegatePartnerButton = this.FindByName<StackLayout>("DelegatePartnerButton");
            delegateButtonText = this.FindByName<Label>("DelegateButtonLabel");
            delegatePartnerButtonText = this.FindByName<Label>("DelegatePartnerButtonLabel");

            // Taps are handled through commands because StackLayout has no click event of its own.
            delegateButton.GestureRecognizers.Add(new TapGestureRecognizer {Command = new Command(() => DelegateButtonClickEventHandler())});
            delegatePartnerButton.GestureRecognizers.Add(new TapGestureRecognizer {Command = new Command(() => DelegatePartnerClickEventHandler())});
            

            // With -1 neither button is highlighted. Otherwise only the saved option is selected
            // here, and the other button is left as laid out.
            if (nationalNightPreference == 0)
            {
                selectButton(delegateButton, delegateButtonText);
            }
            else if (nationalNightPreference == 1)
            {
                selectButton(delegatePartnerButton, delegatePartnerButtonText);
            }
        }

        /// <summary>
        /// Highlights this option, clears the other and records 0. Nothing is sent until the page
        /// disappears.
        /// </summary>
        private void DelegateButtonClickEventHandler()
        {   
            selectButton(delegateButton, delegateButtonText);
            unselectButton(delegatePartnerButton, delegatePartnerButtonText);
            nationalNightPreference = 0;
        }

        private void DelegatePartnerClickEventHandler()
        {
            selectButton(delegatePartnerButton, delegatePartnerButtonText);
            unselectButton(delegateButton, delegateButtonText);
            nationalNightPreference = 1;
        }

        /// <summary>
        /// Colours come from the application resources, so a missing key throws here.
        /// </summary>
        private void selectButton(StackLayout button, Label buttonLabel)
        {
            button.BackgroundColor = (Color) Application.Current.Resources["CongressAgendaColor"];
            buttonLabel.TextColor = Color.White;
        }
        
        private void unselectButton(StackLayout button, Label buttonLabel)
        {
            button.BackgroundColor = (Color) Application.Current.Resources["LightRadioButtonColor"];
            buttonLabel.TextColor = Color.FromHex("#474a4f");
        }

        /// <summary>
        /// Example: the saved value is 1 and the user taps the delegate button, giving 0. On
        /// leaving, 0 differs from 1, so the update is sent. Tapping back to 1 before leaving sends
        /// nothing.
        /// </summary>
        async void CongressAgenda_Disappearing (object sender, EventArgs e)
        {
            if (nationalNightPreference != initialNationalNightPreference)
            {
                if(Application.Current.Properties.ContainsKey("guid"))
                {
                    // The new choice is stored before the server call so it is kept on the device
                    // even if the call is slow; the check below undoes it on failure.
                    Application.Current.Properties["national_night_preference"] = nationalNightPreference;
                
                    // Connect to server
                    string responseCode = await Service.UpdateNationalNightPreference((Guid) Application.Current.Properties["guid"], nationalNightPreference);
                    if (responseCode.Equals(""))
                    {
                        // Puts back the value read at construction.
                        Application.Current.Properties["national_night_preference"] = initialNationalNightPreference;
                    }
                }
                else
                {
                    // Reached when no guid is stored, so the changed choice is neither stored nor
                    // sent.
                    await DisplayAlert("Info", "There is a problem. Please, reinstall aplication.", "OK");
                }
            }
        }
    }
}
