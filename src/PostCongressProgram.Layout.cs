/*
 * Builds the post-congress program page in code: a scrollable column with a title, colored section
 * headers, two-column schedule grids, pictures and text paragraphs, and below it a fixed bar with
 * Yes, No and Maybe choices. InitializeComponent puts the page together from the static Create
 * helpers and stores the three answer layouts and their labels in the yes, no and maybe fields.
 * Colors are read from application resources under PostCongressProgramColor and TableCellColor, so
 * both keys must exist before the page is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORDEREL
{
	public partial class PostCongressProgram : ContentPage
	{
		/// <summary>
		/// The answer bar is placed after the ScrollView in the outer StackLayout, not inside it,
		/// so it stays visible while the program scrolls.
		/// </summary>
		private void InitializeComponent()
		{
			Title = "LORDEREL Belgrade 2018";

			var programLayout = new StackLayout
			{
				Padding = new Thickness(20),
				Orientation = StackOrientation.Vertical
			};

			programLayout.Children.Add(new Image
			{
				Source = "post_congress_program_dark.png",
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				HeightRequest = 50
			});

			programLayout.Children.Add(new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
				Text = "POST CONGRESS PROGRAM",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center
			});

			programLayout.Children.Add(new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				Text = "08. 09. 2018.",
				HorizontalOptions = LayoutOptions.Center
			});

			programLayout.Children.Add(CreateSectionHeader("City of Novi Sad"));
			programLayout.Children.Add(CreateScheduleTable(
				"9:00", "Departure from hotel",
				"10:30", "Arrival to Novi Sad",
				"10:30 – 12:30", "Petrovaradin Fortress and Novi Sad city center sightseeing"));
			programLayout.Children.Add(CreatePicture("post_congress_program_picture1.jpg"));
			programLayout.Children.Add(CreateParagraph("Petrovaradin Fortress (Petrovaradinska tvrdjava) is the city's most popular and attractive cultural and historic site. The Austrians originally built it as a military fort to reinforce their defenses against the Ottomans. Beautifully perched on a high cliff, the fortress overlooks the Danube. The four story structure, which has been called the Gibraltar on the Danube, features 16.5 km of underground galleries, 12,000 gun holes and 13 gates. "));

			programLayout.Children.Add(CreateSectionHeader("City of Sremski Karlovci"));
			programLayout.Children.Add(CreateScheduleTable(
				"12:30", "Departure to Sremski Karlovci",
				"13:00", "Sremski Karlovaci sightseeing"));
			programLayout.Children.Add(CreatePicture("post_congress_program_picture2.jpg"));
			programLayout.Children.Add(CreateParagraph("Just 11 km from Novi Sad and 57 km from Belgrade, the quaint city of Sremski Karlovci has been the spiritual, cultural and educational center of Serbia for over 200 years. The city is accessible via car or the Romance (Romantika) Train originating in Belgrade."));
			programLayout.Children.Add(CreateParagraph("The baroque style buildings surrounding the fountain in the town center are of immense importance to Serbian history and culture. With its two tall bell towers, the 1762 Gathering Church of St. Nicholas (Saborna crkva Sv. Nikole) is a masterpiece iconostas of Serbian baroque. The Patriarchy Palace, the residence of the Srem District Episcope, is considered to be Vojvodina's most remarkable 19th century building."));
			programLayout.Children.Add(CreateParagraph("According to legend, whoever drinks water from the 1799 Four Lions Well will return to Karlovci to marry. Serbia's oldest gymnasium is located here. The area's vineyards add to its quaint character and beautiful scenery."));

			programLayout.Children.Add(CreateSectionHeader("Zivanovic Winery"));
			programLayout.Children.Add(CreateScheduleTable(
				"15:00", "Lunch in Živanović vinary followed by wine degustation",
				"17:00", "Departure to Belgrade"));
			programLayout.Children.Add(CreatePicture("post_congress_program_picture3.jpg"));
			programLayout.Children.Add(CreateParagraph("Since Fruška Gora has always been adorned with vineyards with exceptional grape varieties, the Sremski Karlovci for centuries cultivated the tradition of making fine wines."));
			programLayout.Children.Add(CreateParagraph("The Zivanovic family is inextricably embedded in the development of viticulture and wine growing of Sremski Karlovci. The first written traces of her refer to Teodor Zivanovic (1753-1832) and his successor Josi Zivanovic (1811-1861), who during the 18th and 19th centuries, as successful winemakers, winemakers and wine traders, founded the family tradition and its reputation lasts to the present day."));

			var scrollView = new ScrollView
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Padding = new Thickness(0),
				Content = programLayout
			};

			var answerLayout = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.End,
				Padding = new Thickness(0, 0, 0, 8)
			};

			answerLayout.Children.Add(new BoxView
			{
				Color = GetResourceColor("PostCongressProgramColor"),
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0, -6, 0, 0)
			});

			answerLayout.Children.Add(new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
				Text = "Are you interested in Post Congress Program?",
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness(20, 4, 0, 6)
			});

			var answerGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0,
				BackgroundColor = Color.Transparent,
				Padding = new Thickness(20, 0, 20, 0)
			};
			answerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			answerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			answerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			answerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			yesButtonText = CreateAnswerLabel("Yes");
			yesButton = CreateAnswerButton(yesButtonText);
			answerGrid.Children.Add(yesButton, 0, 0);

			noButtonText = CreateAnswerLabel("No");
			noButton = CreateAnswerButton(noButtonText);
			answerGrid.Children.Add(noButton, 1, 0);

			maybeButtonText = CreateAnswerLabel("Maybe");
			maybeButton = CreateAnswerButton(maybeButtonText);
			answerGrid.Children.Add(maybeButton, 2, 0);

			answerLayout.Children.Add(answerGrid);

			var pageLayout = new StackLayout();
			pageLayout.Children.Add(scrollView);
			pageLayout.Children.Add(answerLayout);

			Content = pageLayout;
		}

		private static Color GetResourceColor(string key)
		{
			// Needs Application.Current to be set, and throws if the key is absent or the stored
			// value is not a Color.
			return (Color)Application.Current.Resources[key];
		}

		private static StackLayout CreateSectionHeader(string text)
		{
			var header = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(6),
				BackgroundColor = GetResourceColor("PostCongressProgramColor"),
				Margin = new Thickness(0, 10, 0, 10)
			};

			header.Children.Add(new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
				Text = text,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				TextColor = Color.White
			});

			return header;
		}

		private static Grid CreateScheduleTable(params string[] entries)
		{
			// Entries are read as time and description pairs, and integer division drops an
			// unpaired last entry; for example, five entries give two rows.
			int rowCount = entries.Length / 2;

			var table = new Grid
			{
				ColumnSpacing = 2,
				RowSpacing = 2,
				Margin = new Thickness(0, 0, 0, 16),
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			for (int row = 0; row < rowCount; row++)
				table.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			// The Auto column fits the widest time, and the Star column gives the descriptions the
			// remaining width.
			table.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			table.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			for (int row = 0; row < rowCount; row++)
			{
				table.Children.Add(CreateTableCell(entries[row * 2], new Thickness(6)), 0, row);
				table.Children.Add(CreateTableCell(entries[row * 2 + 1], new Thickness(16, 6, 16, 6)), 1, row);
			}

			return table;
		}

		private static StackLayout CreateTableCell(string text, Thickness padding)
		{
			var cell = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = padding,
				BackgroundColor = GetResourceColor("TableCellColor")
			};

			cell.Children.Add(new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
				Text = text,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center
			});

			return cell;
		}

		private static Image CreatePicture(string source)
		{
			return new Image
			{
				Source = source,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
		}

		private static Label CreateParagraph(string text)
		{
			return new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				Text = text
			};
		}

		private static Label CreateAnswerLabel(string text)
		{
			return new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
				Text = text,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.FromRgb(71, 74, 79)
			};
		}

		/// <summary>
		/// Only wraps the label with 8 units of padding and attaches no tap handling.
		/// </summary>
		private static StackLayout CreateAnswerButton(Label label)
		{
			var button = new StackLayout
			{
				Padding = new Thickness(8)
			};

			button.Children.Add(label);

			return button;
		}
	}
}
