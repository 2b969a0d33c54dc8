/*
 * Lets the user pick one of three partner program answers ("yes", "no", "maybe") by tapping styled
 * layouts, and restores the stored choice from application properties when the page is built. Each
 * tap recolours the three layouts through selectButton and unselectButton and records the answer
 * in buttonState. Nothing is sent while the page is open; on Disappearing a changed answer goes to
 * Service with the stored guid. A non-empty reply writes the answer back to the properties.
 */
using System;
using LORDEREL.service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORDEREL
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartnerProgram : ContentPage
    {
        private StackLayout yesButton;
        private Label yesButtonText;
        private StackLayout noButton;
        private Label noButtonText;
        private StackLayout maybeButton;
        private Label maybeButtonText;

        /// <summary>
        /// Starts empty so the Equals checks in the handlers never see null, and empty means no
        /// choice, which Disappearing ignores.
        /// </summary>
        private string buttonState = "";
        /// <summary>
        /// Stays null when nothing was stored, so any first choice counts as a change.
        /// </summary>
        private string initialButtonState;

        public PartnerProgram()
        {
            InitializeComponent();

            ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = (Color)Application.Current.Resources["PartnerProgramColor"];
            ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;

            yesButton = this.FindByName<StackLayout>("YesButton");
            noButton = this.FindByName<StackLayout>("NoButton");
            maybeButton = this.FindByName<StackLayout>("MaybeButton");

            yesButtonText = this.FindByName<Label>("YesButtonLabel");
            noButtonText = this.FindByName<Label>("NoButtonLabel");
            maybeButtonText = this.FindByName<Label>("MaybeButtonLabel");

            yesButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => { YesButtonClickEventHandler(); }) });

            noButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => { NoButtonClickEventHandler(); }) });

            maybeButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => { MaybeButtonClickEventHandler(); }) });

            // Only the stored answer is highlighted here; the other layouts keep their XAML
            // styling. An unrecognised stored value highlights nothing but is still kept in
            // buttonState.
            if (Application.Current.Properties.ContainsKey("partner_program_preference"))
            {
                buttonState = Application.Current.Properties["partner_program_preference"].ToString();
                initialButtonState = buttonState;

                switch (buttonState)
                {
                    case "yes":
                        selectButton(yesButton, yesButtonText);
                        break;
                    case "no":
                        selectButton(noButton, noButtonText);
                        break;
                    case "maybe":
                        selectButton(maybeButton, maybeButtonText);
                        break;
                    default:
                        break;
                }
            }

            Disappearing += PartnerProgram_Disappearing;
        }

        private void YesButtonClickEventHandler()
        {
            // Re-tapping the current answer does nothing, so the restyling below only runs on a
            // real change.
            if (buttonState.Equals("yes")) return;

            selectButton(yesButton, yesButtonText);
            unselectButton(noButton, noButtonText);
            unselectButton(maybeButton, maybeButtonText);
            buttonState = "yes";
        }

        private void NoButtonClickEventHandler()
        {
            if (buttonState.Equals("no")) return;

            selectButton(noButton, noButtonText);
            unselectButton(maybeButton, maybeButtonText);
            unselectButton(yesButton, yesButtonText);
            buttonState = "no";
        }

        private void MaybeButtonClickEventHandler()
        {
            if (buttonState.Equals("maybe")) return;

            selectButton(maybeButton, maybeButtonText);
            unselectButton(noButton, noButtonText);
            unselectButton(yesButton, yesButtonText);
            buttonState = "maybe";
        }

        private async void PartnerProgram_Disappearing(object sender, EventArgs e)
        {
            // Sends only a new answer: if "no" was stored and the user taps "yes" and then "no"
            // again, the states match and no call is made.
            if (!buttonState.Equals("") && !buttonState.Equals(initialButtonState))
            {
                if (Application.Current.Properties.ContainsKey("guid"))
                {
                    var result = await Service.UpdatePartnerProgramPreference((Guid)Application.Current.Properties["guid"], buttonState);
                    // An empty reply is treated as failure, so the stored preference keeps its old
                    // value and the page reopens with it.
                    if (!result.Equals(""))
                    {
                        Application.Current.Properties["partner_program_preference"] = buttonState;
                    }
                }
                else
                {
                    // Without a stored guid the update cannot be sent, and the user is only told
                    // to reinstall.
                    await DisplayAlert("Info", "There is a problem. Please, reinstall aplication.", "OK");
                }
            }
        }

        private void selectButton(StackLayout button, Label buttonLabel)
        {
            button.BackgroundColor = (Color)Application.Current.Resources["PartnerProgramColor"];
            buttonLabel.TextColor = Color.White;
        }

        private void unselectButton(StackLayout button, Label buttonLabel)
        {
            button.BackgroundColor = Color.Default;
            // Unselected text falls back to this fixed grey, not to a resource colour.
            buttonLabel.TextColor = Color.FromHex("#474a4f");
        }
    }
}
