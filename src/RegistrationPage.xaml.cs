/*
 * Provides a registration screen that first sends the entered email to the service to request an
 * activation code, then validates the chosen company and code and registers the device. Both click
 * handlers read input from the view model set as the binding context, and set its IsBusy flag
 * around each service call. On success, the main page is placed beneath this page and this page is
 * popped, which removes registration from the navigation stack.
 */
using System;
using LORDEREL.model;
using LORDEREL.service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

namespace LORDEREL
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RegistrationPage : ContentPage
	{
        Button enterButton;
        Button requestCode;
        RegistrationPageViewModel vm;

        public RegistrationPage ()
		{
			InitializeComponent();

            // The names must match the x:Name values in the XAML, or FindByName returns null and
            // the event subscription throws.
            enterButton = this.FindByName<Button>("EnterButton");
            enterButton.Clicked += EnterButton_Clicked;

            requestCode = this.FindByName<Button>("RequestCodeButton");
            requestCode.Clicked += RequestCode_Clicked;

            NavigationPage.SetHasNavigationBar(this, false);

            // The view model is kept in a field so the handlers read the same instance that the
            // bindings write to.
            BindingContext = vm = new RegistrationPageViewModel();
        }

        async void RequestCode_Clicked(object sender, EventArgs e)
        {
            if (!vm.Email.Equals(""))
            {
                if (User.IsValidEmail(vm.Email))
                {
                    vm.IsBusy = true;
                    string response = (await Service.SendActivationCodeRequest(vm.Email));

                    // The service returns an empty string on failure, so any non-empty text is
                    // shown to the user as the server's reply.
                    if (!response.Equals(""))
                    {
                        vm.IsBusy = false;
                        await DisplayAlert("Info", response, "OK");

                    }
                    else
                    {
                        vm.IsBusy = false;
                        await DisplayAlert("Info", "An error has occurred. Please, check your internet connection.", "OK");
                    }
                }
                else
                {
                    await DisplayAlert("Info", "Please, enter valid email.", "OK");
                }
            }
            else
            {
                await DisplayAlert("Info", "Please, enter your email.", "OK");
            }
        }


        async void EnterButton_Clicked(object sender, EventArgs e)
        {
            if (vm.SelectedCompany==null || vm.SelectedCompany.Equals(""))
            {
                await DisplayAlert("Info", "Please, choose your company. If your company is not on list, choose 'Other'.", "OK");
                return;
            }
            if (vm.ActivationCode == null || vm.ActivationCode.Equals(""))
            {
                await DisplayAlert("Info", "Please, enter Activation Code.", "OK");
                return;
            }
            // The code is checked locally against a fixed value, without a server call.
            if (!vm.ActivationCode.Equals("0609"))
            {
                await DisplayAlert("Info", "Please, enter valid Activation Code", "OK");
                return;
            }

            //Peparing new guid
            var id = Guid.NewGuid();

            //Setting up application parameters
            Application.Current.Properties["company"] = vm.SelectedCompany;
            // These properties are written before the registration call, so they are set even when
            // that call fails.
            Application.Current.Properties["guid"] = id;
            Application.Current.Properties["national_night_preference"] = -1;
            Application.Current.Properties["partner_program_preference"] = "";
            Application.Current.Properties["post_program_preference"] = "";


            //SUbmit new guid
            vm.IsBusy = true;
            string platform = "";
            // Any platform not matched here leaves the platform string empty, and it is still
            // sent.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    platform = "iOS";
                    break;
                case Device.Android:
                    platform = "Android";
                    break;
                case "WinPhone":
                    platform = "Win";
                    break;
            }

            string response = (await Service.RegisterNewUser(vm.SelectedCompany, id, platform));
            if (!response.Equals(""))
            {
                // A non-empty reply is parsed as JSON, and its Message is shown whether or not
                // Success is true.
                JsonResponse jsonResponse = JsonConvert.DeserializeObject<JsonResponse>(response);
                vm.IsBusy = false;
                await DisplayAlert("Info", jsonResponse.Message, "OK");

                if (jsonResponse.Success)
                {
                    // Inserting the main page before this one and then popping means the back
                    // button cannot return to registration.
                    Navigation.InsertPageBefore(new MainPage(), this);
                    await Navigation.PopAsync();
                }
           
            }
            else
            {
                vm.IsBusy = false;
                await DisplayAlert("Info", "An error has occurred. Please, check your internet connection.", "OK");
            }
        }
    }
}
