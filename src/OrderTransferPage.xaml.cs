/*
 * Shows an airport transfer request form whose fields bind to a view model, with two buttons wired
 * by name from the XAML. Ordering checks each field in turn and then sends the request. It closes
 * the modal only when the service returns a non-empty message. Dismiss just closes it.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORDEREL.view.model;
using LORDEREL.model;
using LORDEREL.service;

namespace LORDEREL
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrderTransferPage : ContentPage
	{
		OrderTransferViewModel vm;
		Button orderButton;
		Button dismissButton;

		public OrderTransferPage()
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			// The same instance is the binding context and the object the handlers read, so values
			// typed in the form arrive here.
			BindingContext = vm = new OrderTransferViewModel();
			vm.MaxDate = new DateTime(2018, 10, 1);
			vm.MinDate = new DateTime(2018, 9, 1);
			vm.SelectedDate = new DateTime(2018, 9, 8);
			// If these names change in the XAML, the lookups find no button.
			orderButton = this.FindByName<Button>("OrderButton");
			dismissButton = this.FindByName<Button>("DismissButton");
			dismissButton.Clicked += DismissButton_Clicked;
			orderButton.Clicked += OrderButton_Clicked;
		}

		async void OrderButton_Clicked(object sender, EventArgs e)
		{
			if (vm.FlightCode.Equals(""))
			{
				await DisplayAlert("Info", "Please, enter flight number.", "OK");
				return;
			}

			if (vm.Name.Equals(""))
			{
				await DisplayAlert("Info", "Please, enter your name.", "OK");
				return;
			}

			if (vm.Email.Equals(""))
			{
				await DisplayAlert("Info", "Please, enter your email.", "OK");
				return;
			}

			if (vm.Phone.Equals(""))
			{
				await DisplayAlert("Info", "Please, enter your phone number.", "OK");
				return;
			}
			if (User.IsValidEmail(vm.Email))
			{
				vm.IsBusy = true;
				// Without a stored guid, the busy flag is cleared and nothing is sent or shown.
				if (Application.Current.Properties.ContainsKey("guid"))
				{
					Guid id = (Guid)Application.Current.Properties["guid"];
					string result = await Service.SendAirportTransferRequest(id, vm.SelectedDate, vm.SelectedTime, vm.FlightCode, vm.Name, vm.Email, vm.Phone);
					// An empty result counts as failure, and the page stays open.
					if (!result.Equals(""))
					{
						vm.IsBusy = false;
						await DisplayAlert("Info", result, "OK");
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
			}
		}

		async void DismissButton_Clicked(object sender, EventArgs e)
		{
			await Navigation.PopModalAsync();
		}

	}
}
