/*
 * Turns tappable StackLayouts on the page into two kinds of action: attraction layouts open an
 * external maps app at fixed coordinates, and three phone layouts dial a tel: URI. The constructor
 * fills the name-to-coordinate table, builds the XAML tree, recolors the navigation bar, finds
 * each layout by its XAML name and attaches a tap command that passes that layout to a handler.
 * Both handlers play the same short press animation, then identify the tapped layout by comparing
 * it with the stored fields. The attraction handler turns the layout into a display name, which
 * must exactly match a key in the coordinate table.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LORDEREL
{
	
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GeneralInfoPoi : ContentPage
	{
		/// <summary>
		/// Each layout field is assigned once in the constructor from the XAML element of the
		/// matching name. It is used twice: to attach the tap command, and inside the handlers to
		/// tell which layout was tapped.
		/// </summary>
		private StackLayout studentSquareButton;

		private StackLayout bitefTheatreButton;

		private StackLayout terazijeSquareButton;

		private StackLayout usceButton;

		private StackLayout tasmajdanButton;

		private StackLayout republicSquareButton;

		private StackLayout yugoslavHistoryButton;

		private StackLayout nebojsaTowerButton;

		private StackLayout botanicalGardenButton;

		private StackLayout zooButton;

		private StackLayout militaryMuseumButton;

		private StackLayout aviationMuseumButton;

		private StackLayout zemunQuayButton;

		private StackLayout avalaButton;

		private StackLayout gardoshButton;

		private StackLayout ruzicaButton;

		/// <summary>
		/// These three layouts are wired to the phone handler and have no entry in the coordinate
		/// table.
		/// </summary>
		private StackLayout policeButton;

		private StackLayout ambulanceButton;

		private StackLayout fireDepartmentButton;

		/// <summary>
		/// Maps a display name to a two-element array whose index 0 is passed as latitude and index
		/// 1 as longitude. Keys must match the strings chosen in
		/// AttractionsButtonsClickEventHandler character for character, or the indexer there throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<string,double[]> locations;

		public GeneralInfoPoi ()
		{
			// Sixteen entries, one for each attraction layout wired below. For example, "Avala"
			// holds 44.6891667 and 20.5161111.
			locations = new Dictionary<string, double[]> {
				{"The Student Square", new double[] {44.819203, 20.457010} },
				{"BITEF Theatre", new double[] {44.818128, 20.468394} },
				{"Terazije Square", new double[] {44.812967, 20.461119} },
				{"Usce", new double[] {44.8194175, 20.4386607} },
				{"Tasmajdan park", new double[] {44.8096165, 20.4680872} },
				{"Republic Square", new double[] {44.8162551, 20.4603199} },

				{"Museum of Yugoslavia", new double[] {44.7881671, 20.4521836} },
				{"Nebojsa Tower", new double[] {44.8213463, 20.4480219} },
				{"Jevremovac Botanical Garden", new double[] {44.815266, 20.4717096} },
				{"Belgrade Zoo", new double[] {44.8255037, 20.4539821} },
				{"Military Museum", new double[] {44.821973, 20.4499168} },
				{"Aeronautical Museum", new double[] {44.8191512, 20.2856127} },

				{"Zemun Quay", new double[] {44.8269922, 20.4228559} },
				{"Avala", new double[] {44.6891667, 20.5161111} },
				{"Gardos", new double[] {44.8488859, 20.4081498} },
				{"Ruzica Church", new double[] {44.8255073, 20.4512811} }
			};

			// Must run before the FindByName calls, because it creates the named elements. If a
			// name were not found, FindByName would return null and the GestureRecognizers.Add
			// call on that field would throw.
			InitializeComponent ();

			// Change the bar colors of the NavigationPage
			((NavigationPage)Application.Current.MainPage).BarBackgroundColor = ((Color)Application.Current.Resources["GeneralInfoPoiColor"]);
			((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;

			// The string passed to FindByName must equal the x:Name in the XAML. The field name
			// alone does not connect them.
			studentSquareButton = this.FindByName<StackLayout>("StudentSquareButton");
			bitefTheatreButton = this.FindByName<StackLayout>("BitefTheatreButton");
			terazijeSquareButton = this.FindByName<StackLayout>("TerazijeSquareButton");
			usceButton = this.FindByName<StackLayout>("UsceButton");
			tasmajdanButton = this.FindByName<StackLayout>("TasmajdanButton");
			republicSquareButton = this.FindByName<StackLayout>("RepublicSquareButton");
			yugoslavHistoryButton = this.FindByName<StackLayout>("YugoslavHistoryButton");
			nebojsaTowerButton = this.FindByName<StackLayout>("NebojsaTowerButton");
			botanicalGardenButton = this.FindByName<StackLayout>("BotanicalGardenButton");
			zooButton = this.FindByName<StackLayout>("ZooButton");
			militaryMuseumButton = this.FindByName<StackLayout>("MilitaryMuseumButton");
			aviationMuseumButton = this.FindByName<StackLayout>("AviationMuseumButton");
			zemunQuayButton = this.FindByName<StackLayout>("ZemunQuayButton");
			avalaButton = this.FindByName<StackLayout>("AvalaButton");
			gardoshButton = this.FindByName<StackLayout>("GardoshButton");
			ruzicaButton = this.FindByName<StackLayout>("RuzicaButton");

			// Each command wraps an async lambda that hands its own layout to the shared handler.
			// This is what lets one method serve all sixteen attractions.
			studentSquareButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(studentSquareButton)) });
			bitefTheatreButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(bitefTheatreButton)) });
			terazijeSquareButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(terazijeSquareButton)) });
			usceButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(usceButton)) });
			tasmajdanButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(tasmajdanButton)) });
			republicSquareButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(republicSquareButton)) });
			yugoslavHistoryButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(yugoslavHistoryButton)) });
			nebojsaTowerButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(nebojsaTowerButton)) });
			botanicalGardenButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(botanicalGardenButton)) });
			zooButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(zooButton)) });
			militaryMuseumButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(militaryMuseumButton)) });
			aviationMuseumButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(aviationMuseumButton)) });
			zemunQuayButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(zemunQuayButton)) });
			avalaButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(avalaButton)) });
			gardoshButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(gardoshButton)) });
			ruzicaButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await AttractionsButtonsClickEventHandler(ruzicaButton)) });

			// The phone layouts are looked up and wired the same way, but they route to
			// PhoneButtonsClickEventHandler instead.
			policeButton = this.FindByName<StackLayout>("PoliceButton");
			ambulanceButton = this.FindByName<StackLayout>("AmbulanceButton");
			fireDepartmentButton = this.FindByName<StackLayout>("FireDepartmentButton");

			policeButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await PhoneButtonsClickEventHandler(policeButton)) });
			ambulanceButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await PhoneButtonsClickEventHandler(ambulanceButton)) });
			fireDepartmentButton.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(async () => await PhoneButtonsClickEventHandler(fireDepartmentButton)) });
		}

		/// <summary>
		/// Plays a press effect that lasts about 150 ms: shrink to 95% over 50 ms, wait 50 ms, then
		/// return to full size over 50 ms. It then picks a tel: URI based on which stored phone
		/// field the layout equals. A layout matching none of the three runs the animation and then
		/// does nothing.
		/// </summary>
		async Task PhoneButtonsClickEventHandler(StackLayout button)
		{
			// Each step is awaited, so the dial request is issued only after the layout has
			// returned to full size.
			await button.ScaleTo(0.95, 50, Easing.Linear);
			await Task.Delay(50);
			await button.ScaleTo(1, 50, Easing.Linear);

            if (button.Equals(policeButton))
            {
                // Device.OpenUri hands the tel: URI to the platform, which opens its dialer. The
                // call is not awaited and returns nothing.
                Device.OpenUri(new Uri("tel:192"));
            }
            else if (button.Equals(ambulanceButton))
            {
                Device.OpenUri(new Uri("tel:194"));
            }
            else if (button.Equals(fireDepartmentButton))
            {
                Device.OpenUri(new Uri("tel:193"));
            }
        }

		/// <summary>
		/// Plays the same 150 ms press effect, then maps the tapped layout to a display name
		/// through an if/else chain and opens external navigation to that name's coordinates. The
		/// chain's order differs from the field order, but each branch tests a different field, so
		/// at most one matches.
		/// </summary>
		async Task AttractionsButtonsClickEventHandler(StackLayout button)
		{
			await button.ScaleTo(0.95, 50, Easing.Linear);
			await Task.Delay(50);
			await button.ScaleTo(1, 50, Easing.Linear);

			// Every layout wired to this handler in the constructor has a matching branch below,
			// so taps from those layouts always replace this initial value.
			String poiName = "";

            if (button.Equals(studentSquareButton))
            {
                poiName = "The Student Square";
            }
            else if (button.Equals(bitefTheatreButton))
            {
                poiName = "BITEF Theatre";
            }
            else if (button.Equals(terazijeSquareButton))
            {
                poiName = "Terazije Square";
            }
            else if (button.Equals(usceButton))
            {
                poiName = "Usce";
            }
            else if (button.Equals(tasmajdanButton))
            {
                poiName = "Tasmajdan park";
            }
            else if (button.Equals(republicSquareButton))
            {
                poiName = "Republic Square";
            }
			else if (button.Equals(yugoslavHistoryButton))
			{
				// The field is named for Yugoslav history, but the key it selects is "Museum of
				// Yugoslavia". The link between them exists only through this branch.
				poiName = "Museum of Yugoslavia";
			}
			else if (button.Equals(aviationMuseumButton))
			{
				// The aviation field selects the "Aeronautical Museum" key, so renaming either
				// side means updating this line too.
				poiName = "Aeronautical Museum";
			}
			else if (button.Equals(nebojsaTowerButton))
			{
				poiName = "Nebojsa Tower";
			}
			else if (button.Equals(botanicalGardenButton))
			{
                poiName = "Jevremovac Botanical Garden";
            }
			else if (button.Equals(zooButton))
			{
                poiName = "Belgrade Zoo";
            }
			else if (button.Equals(militaryMuseumButton))
			{
                poiName = "Military Museum";
            }
            else if (button.Equals(zemunQuayButton))
            {
                poiName = "Zemun Quay";
            }
            else if (button.Equals(avalaButton))
            {
                poiName = "Avala";
            }
            else if (button.Equals(gardoshButton))
            {
                poiName = "Gardos";
            }
            else if (button.Equals(ruzicaButton))
            {
                poiName = "Ruzica Church";
            }

			// Reads latitude from index 0 and longitude from index 1 of the table entry, and
			// passes the name as the destination label with the default navigation type. For
			// "Zemun Quay" it passes 44.8269922 and 20.4228559. The call is awaited, so any
			// exception from the maps plugin surfaces in the tap command's lambda.
			await Plugin.ExternalMaps.CrossExternalMaps.Current.NavigateTo(poiName, locations[poiName][0], locations[poiName][1], Plugin.ExternalMaps.Abstractions.NavigationType.Default);
		}
	}
}
