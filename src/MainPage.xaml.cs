/*
 * Runs the app's start menu, where each tile is a tappable Grid. The constructor looks up the
 * tiles, main grid and logo by their XAML names and gives each tile a tap command. Every handler
 * plays the same short press animation, then either pushes a detail page onto the navigation stack
 * or opens a phone number. OnSizeAllocated runs on every size change: it resizes the main grid and
 * switches the logo between landscape and portrait layouts. The name lookups need the XAML to be
 * loaded first, so InitializeComponent must run before them.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORDEREL
{
    public partial class MainPage : ContentPage
    {
        private Grid aboutSerbiaButton;
        private Grid congressAgendaButton;
        private Grid partnerProgramButton;
        private Grid postCongressProgramButton;
        private Grid transferAccButton;
        private Grid generalInfoPoiButton;
        private Grid contactCongressButton;
        private Grid contactPartnerButton;
        private Grid mainGrid;
        private Image lorderelLogo;

        /// <summary>
        /// Last size seen by OnSizeAllocated. Both start at 0, so the first non-zero allocation
        /// always counts as a change and sets up the logo.
        /// </summary>
        private double width;
        private double height;

        /// <summary>
        /// Set while the About page is being opened. Only AboutSerbiaButtonClickEventHandler reads
        /// it.
        /// </summary>
        private bool aboutSerbiaOpened;

        public MainPage()
        {
            InitializeComponent();

            // Hides the navigation bar for this page only; pages pushed later keep their own
            // setting.
            NavigationPage.SetHasNavigationBar(this, false);

            aboutSerbiaButton = this.FindByName<Grid>("AboutHostButton");
            congressAgendaButton = this.FindByName<Grid>("CongressAgendaButton");
            partnerProgramButton = this.FindByName<Grid>("PartnerProgramButton");
            postCongressProgramButton = this.FindByName<Grid>("PostCongressProgramButton");
            transferAccButton = this.FindByName<Grid>("TransferAccButton");
            generalInfoPoiButton = this.FindByName<Grid>("GeneralInfoPoiButton");
            contactCongressButton = this.FindByName<Grid>("ContactCongressButton");
            contactPartnerButton = this.FindByName<Grid>("ContactPartnerButton");
            mainGrid = this.FindByName<Grid>("grid");
            lorderelLogo = this.FindByName<Image>("LorderelLogo");

            // The Command runs an async lambda. The tap recognizer does not wait for it, so a
            // second tap during the animation starts another run of the handler.
            aboutSerbiaButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await AboutSerbiaButtonClickEventHandler())
            });

            congressAgendaButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await CongressAgendaButtonClickEventHandler())
            });

            partnerProgramButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await PartnerProgramButtonClickEventHandler())
            });

            postCongressProgramButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await PostCongressProgramButtonClickEventHandler())
            });

            transferAccButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await TransferAccButtonClickEventHandler())
            });

            generalInfoPoiButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await GeneralInfoPoiButtonClickEventHandler())
            });

            contactCongressButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await ContactCongressButtonClickEventHandler())
            });

            contactPartnerButton.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await ContactPartnerButtonClickEventHandler())
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Reads the grid's current rendered height before its HeightRequest is changed below.
            var oldHeight = mainGrid.Height;

            if (mainGrid.HeightRequest != height)
            {
                // A grid shorter than the page is stretched to fill it. Otherwise -1 clears the
                // request so the grid takes its natural height. For example, with a page height of
                // 800, a grid at 600 gets a request of 800, and a grid at 1000 gets -1.
                if (oldHeight < height)
                {
                    mainGrid.HeightRequest = height;
                }
                else
                {
                    mainGrid.HeightRequest = -1;
                }
            }

            // Stores the size so the logo layout is redone only when the width or height really
            // changes, not on every allocation.
            if (width != this.width || height != this.height)
            {
                this.width = width;
                this.height = height;

                // Wider than tall means landscape. The logo is limited to 50 units with no margin
                // so the tiles keep their room. Portrait uses -1 for the logo's natural height and
                // adds a 40-unit top margin.
                if (width > height)
                {
                    lorderelLogo.HeightRequest = 50;
                    lorderelLogo.Margin = new Thickness(0, 0, 0, 0);
                }
                else
                {
                    lorderelLogo.HeightRequest = -1;
                    lorderelLogo.Margin = new Thickness(0, 40, 0, 0);
                }
            }
        }

        private async Task AboutSerbiaButtonClickEventHandler()
        {
            // Ignores taps while a push is already in progress, so quick repeated taps cannot open
            // the About page twice.
            if (aboutSerbiaOpened == true) return;

            aboutSerbiaOpened = true;

            // Shrinks the tile to 95% for 50 ms, holds it for 50 ms, then restores it over 50 ms.
            // Navigation starts about 150 ms after the tap.
            await aboutSerbiaButton.ScaleTo(0.95, 50, Easing.Linear);
            await Task.Delay(50);
            await aboutSerbiaButton.ScaleTo(1, 50, Easing.Linear);

            await this.Navigation.PushAsync(new AboutSerbia(), true);

            // Cleared only after PushAsync finishes, so the guard covers the whole page
            // transition.
            aboutSerbiaOpened = false;
        }

        private async Task CongressAgendaButtonClickEventHandler()
        {
            await congressAgendaButton.ScaleTo(0.95, 50, Easing.Linear);
            await Task.Delay(50);
            await congressAgendaButton.ScaleTo(1, 50, Easing.Linear);

            await this.Navigation.PushAsync(new CongressAgenda(), true);
        }

        private async Task PartnerProgramButtonClickEventHandler()
        {
            await partnerProgramButton.ScaleTo(0.95, 50, Easing.Linear);
            await Task.Delay(50);
            await partnerProgramButton.ScaleTo(1, 50, Easing.Linear);

            await this.Navigation.PushAsync(new PartnerProgram(), true);
        }

        private async Task PostCongressProgramButtonClickEventHandler()
        {
            await postCongressProgramButton.ScaleTo(0.95, 50, Easing.Linear);
            await Task.Delay(50);
            await postCongressProgramButton.ScaleTo(1, 50, Easing.Linear);

            await this.Navigation.PushAsync(new PostCongressProgram(), true);
        }

        private async Task TransferAccButtonClickEventHandler()
        {
            await transferAccButton.ScaleTo(0.95, 50, Easing.Linear);
            await Task.Delay(50);
            await transferAccButton.ScaleTo(1, 50, Easing.Linear);

            await this.Navigation.PushAsync(new TransferAccommodation(), true);
        }

        private async Task GeneralInfoPoiButtonClickEventHandler()
        {
            await generalInfoPoiButton.ScaleTo(0.95, 50, Easing.Linear);
            await Task.Delay(50);
            await generalInfoPoiButton.ScaleTo(1, 50, Easing.Linear);

            await this.Navigation.PushAsync(new GeneralInfoPoi(), true);
        }

        private async Task ContactCongressButtonClickEventHandler()
        {
            await contactCongressButton.ScaleTo(0.95, 50, Easing.Linear);
            await Task.Delay(50);
            await contactCongressButton.ScaleTo(1, 50, Easing.Linear);

            // Passes a tel: URI to the platform, which hands the number to the dialer. The call is
            // not awaited, and the page stays where it is.
            Device.OpenUri(new Uri(String.Format("tel:{0}", "+15550100101")));
        }

        private async Task ContactPartnerButtonClickEventHandler()
        {
            await contactPartnerButton.ScaleTo(0.95, 50, Easing.Linear);
            await Task.Delay(50);
            await contactPartnerButton.ScaleTo(1, 50, Easing.Linear);

            Device.OpenUri(new Uri(String.Format("tel:{0}", "+15550100102")));
        }
    }
}
