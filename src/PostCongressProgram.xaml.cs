/*
 * Shows a three-way yes/no/maybe choice built from tappable layouts and persists the user's pick.
 * The constructor restores any saved choice from application properties and highlights it. Each
 * tap records a user action and then switches the highlight and `buttonState`. When the page
 * disappears, a changed choice is sent to the service, and it is saved locally only if the service
 * returns a non-empty result.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORDEREL
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostCongressProgram : ContentPage
    {
        private StackLayout yesButton;
        private Label yesButtonText;
        private StackLayout noButton;
        private Label noButtonText;
        private StackLayout maybeButton;
        private Label maybeButtonText;
        /// <summary>
        /// Starts empty so the disappearing handler can tell that no choice was made and skip the
        /// upload.
        /// </summary>
        private string buttonState = "";
        /// <summary>
        /// Stays null when no preference was stored, so any later pick counts as a change.
        /// </summary>
        private string initialButtonState;

        public PostCongressProgram()
        {
            this.InitializeComponent();

            ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = (Color)Application.Current.Resources["PostCongressProgramColor"];
            ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;

            // Tracking is sent on every tap, even when the handler then returns early because the
            // option is already selected.
            yesButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                    TrackMyApp.SendUserAction("Post Congress Program", "Outside", "Yes");
                    YesButtonClickEventHandler();
                })
            });

            noButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                    TrackMyApp.SendUserAction("Post Congress Program", "Outside", "No");
                    NoButtonClickEventHandler();
                })
            });

            maybeButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                    TrackMyApp.SendUserAction("Post Congress Program", "Outside", "Maybe");
                    MaybeButtonClickEventHandler();
                })
            });

            if (Application.Current.Properties.ContainsKey("post_program_preference"))
            {
                buttonState = Application.Current.Properties["post_program_preference"].ToString();
                initialButtonState = buttonState;

                // Only the stored option is highlighted here, and the others keep their XAML
                // appearance. An unrecognised stored value falls to `default` and leaves nothing
                // highlighted.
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

            // Saving is deferred to `Disappearing`, so several taps lead to at most one service
            // call, made with the last choice.
            this.Disappearing += PostCongressProgram_Disappearing;
        }

        private void YesButtonClickEventHandler()
        {
            // Re-tapping the current choice returns at once, which avoids redundant restyling.
            if (buttonState.Equals("yes"))
            {
                return;
            }

            selectButton(yesButton, yesButtonText);
            unselectButton(noButton, noButtonText);
            unselectButton(maybeButton, maybeButtonText);
            buttonState = "yes";
        }

        private void NoButtonClickEventHandler()
        {
            if (buttonState.Equals("no"))
            {
                return;
            }

            selectButton(noButton, noButtonText);
            unselectButton(maybeButton, maybeButtonText);
            unselectButton(yesButton, yesButtonText);
            buttonState = "no";
        }

        private void MaybeButtonClickEventHandler()
        {
            if (buttonState.Equals("maybe"))
            {
                return;
            }

            selectButton(maybeButton, maybeButtonText);
            unselectButton(noButton, noButtonText);
            unselectButton(yesButton, yesButtonText);
            buttonState = "maybe";
        }

        private async void PostCongressProgram_Disappearing(object sender, EventArgs e)
        {
            // Example: stored "no", user taps "yes" then "no" again; `buttonState` equals
            // `initialButtonState`, so nothing is sent.
            if (!buttonState.Equals("") && !buttonState.Equals(initialButtonState))
            {
                if (Application.Current.Properties.ContainsKey("guid"))
                {
                    string result = await service.Service.UpdatePostCongressPreference((Guid)Application.Current.Properties["guid"], buttonState);

                    // The local property is updated only on a non-empty result. With an empty
                    // result, the old stored value is kept and the next visit restores it.
                    if (!result.Equals(""))
                    {
                        Application.Current.Properties["post_program_preference"] = buttonState;
                    }
                }
                else
                {
                    // Without a stored "guid", the choice cannot be sent, so the user is alerted
                    // instead.
                    await DisplayAlert("Info", "There is a problem. Please, reinstall aplication.", "OK");
                }
            }
        }

        /// <summary>
        /// Marks an option as chosen using the same resource colour that the constructor applies to
        /// the navigation bar.
        /// </summary>
        private void selectButton(StackLayout button, Label buttonLabel)
        {
            button.BackgroundColor = (Color)Application.Current.Resources["PostCongressProgramColor"];
            buttonLabel.TextColor = Color.White;
        }

        private void unselectButton(StackLayout button, Label buttonLabel)
        {
            button.BackgroundColor = Color.Default;
            buttonLabel.TextColor = Color.FromHex("#474a4f");
        }
    }
}
