/*
 * Page that tints the app's navigation bar with the TransferColor resource and opens the hotel
 * booking or transfer order page modally from its two XAML buttons.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORDEREL
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransferAccommodation : ContentPage
    {
        Button bookingButton;
        Button orderTransferButton;

        public TransferAccommodation()
        {
            // Loads the XAML before the FindByName lookups below; the bar styling then needs
            // MainPage to be a NavigationPage and TransferColor to exist, or it throws.
            InitializeComponent();
            (Application.Current.MainPage as NavigationPage).BarBackgroundColor = (Color)Application.Current.Resources["TransferColor"];
            (Application.Current.MainPage as NavigationPage).BarTextColor = Color.White;
            bookingButton = this.FindByName<Button>("BookingButton");
            orderTransferButton = this.FindByName<Button>("OrderTransferButton");

            bookingButton.Clicked += BookingButton_Clicked;
            orderTransferButton.Clicked += OrderTransferButton_Clicked;
        }

        void BookingButton_Clicked(object sender, EventArgs e)
        {
            // Each click builds a new page instead of reusing one.
            this.Navigation.PushModalAsync(new HotelBookingPage());
        }

        void OrderTransferButton_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PushModalAsync(new OrderTransferPage());
        }
    }
}
