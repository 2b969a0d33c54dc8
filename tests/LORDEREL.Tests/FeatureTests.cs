/*
 * Each test runs the app end to end through a Phone. The Phone is a fresh device with its own data
 * folder and a running server. A test calls Start to launch the app, sometimes after Activate has
 * registered a participant and stored its guid. It then feeds typed commands ("tap", "type",
 * "pick", "toggle", "back", "date", "time") and checks the captured screen text. Alerts, opened
 * links and track events each print as one line with a prefix ("alert:", "open:", "track:").
 * Several tests split the output on newlines and compare the filtered lines in order. Server-side
 * effects are read from Phone.Participants, and what the device stored is read from
 * Phone.Properties, which is Application.Current.Properties.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LORDEREL.model;
using LORDEREL.service;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;

namespace LORDEREL.Tests
{
    /// <summary>
    /// One test a feature, driven through the launcher's start of MainActivity and typed commands.
    /// </summary>
    public class FeatureTests
    {
        [Fact]
        public async Task Start_ShowsRegistrationOnAFreshDeviceAndMainPageOnAnActivatedOne()
        {
            // Disposing the Phone restores Console.Out, stops the server and deletes the data
            // folder. The assembly runs tests one at a time, so only one Phone holds the
            // process-wide console and environment variables at any moment.
            using (var phone = new Phone())
            {
                // With no guid stored on the device, the first page printed after launch is the
                // registration page.
                Assert.StartsWith("== RegistrationPage ==", phone.Start());
                Assert.IsType<NavigationPage>(Application.Current.MainPage);
                Assert.Equal(640, App.ScreenHeight);
                Assert.Equal(360, App.ScreenWidth);

                // Activate stores a guid in the device properties, so a second Start on the same
                // Phone goes to MainPage instead.
                await phone.Activate();
                Assert.StartsWith("== MainPage ==", phone.Start());
                Assert.IsType<MainPage>(((NavigationPage)Application.Current.MainPage).CurrentPage);
            }
        }

        [Fact]
        public void RequestActivationCode_RefusesEmptyAndInvalidEmailAndShowsTheServerReply()
        {
            using (var phone = new Phone())
            {
                // Each tap is checked against the email typed so far: first nothing, then a value
                // with no domain, then a full address. Only the last tap gets past the checks.
                var printed = phone.Start(
                    "tap Request activation code",
                    "type enter your email = attendee",
                    "tap Request activation code",
                    "type enter your email = attendee@example.com",
                    "tap Request activation code");

                // Only the alert lines are kept, so the comparison is exact and in order and
                // ignores the page text printed around them.
                var alerts = printed.Split('\n').Where(line => line.StartsWith("alert:")).ToList();
                Assert.Equal(new[]
                {
                    "alert: Info: Please, enter your email. [OK]",
                    "alert: Info: Please, enter valid email. [OK]",
                    "alert: Info: Your request is received. The activation code will be sent to attendee@example.com. [OK]"
                }, alerts);
                // This line appears in the output only when a request carrying the typed email was
                // made.
                Assert.Contains("activation_code_request: email=attendee@example.com", printed);
            }
        }

        [Fact]
        public async Task Activate_RefusesMissingCompanyMissingCodeAndAWrongCode_ThenRegistersBehindTheCheck()
        {
            using (var phone = new Phone())
            {
                // The checks run in a fixed order: a chosen company first, then a non-empty code,
                // then a valid code. The code "1234" fails only the last check.
                var printed = phone.Start(
                    "tap Activate App",
                    "pick choose company = Other",
                    "tap Activate App",
                    "type enter activation code = 1234",
                    "tap Activate App");

                var alerts = printed.Split('\n').Where(line => line.StartsWith("alert:")).ToList();
                Assert.Equal(new[]
                {
                    "alert: Info: Please, choose your company. If your company is not on list, choose 'Other'. [OK]",
                    "alert: Info: Please, enter Activation Code. [OK]",
                    "alert: Info: Please, enter valid Activation Code [OK]"
                }, alerts);
                // After a wrong code nothing is stored on the device, and the registration page
                // stays on top.
                Assert.False(phone.Properties.ContainsKey("guid"));
                Assert.IsType<RegistrationPage>(phone.Top);

                // The wrong code never gets past the check, so registration is exercised by
                // calling Service.RegisterNewUser directly with a new guid.
                var guid = Guid.NewGuid();
                var reply = JsonConvert.DeserializeObject<JsonResponse>(await Service.RegisterNewUser("Other", guid, "Android"));
                Assert.True(reply.Success);
                // Participants is keyed by the guid's string form.
                Assert.Equal("Other", phone.Participants[guid.ToString()].Company);
                Assert.Equal("Android", phone.Participants[guid.ToString()].Device);
            }
        }

        [Fact]
        public async Task MainPage_TilesOpenTheirPagesWithTheirBarColourAndContactsDial()
        {
            using (var phone = new Phone())
            {
                await phone.Activate();
                phone.Start();
                var mainPage = (MainPage)phone.Top;
                // The grid takes its height from the screen height of 640 recorded at launch.
                Assert.Equal(640, mainPage.FindByName<Grid>("grid").HeightRequest);

                // Each entry gives a tile's label, the page type it must push, and the resource
                // key of the colour the navigation bar must take.
                var tiles = new (string tile, Type page, string colour)[]
                {
                    ("ABOUT HOST", typeof(AboutSerbia), "AboutHostColor"),
                    ("CONGRESS AGENDA", typeof(CongressAgenda), "CongressAgendaColor"),
                    ("PARTNER PROGRAM", typeof(PartnerProgram), "PartnerProgramColor"),
                    ("POST CONGRESS PROGRAM", typeof(PostCongressProgram), "PostCongressProgramColor"),
                    ("TRANSFER & ACCOMMODATION", typeof(TransferAccommodation), "TransferColor"),
                    ("GENERAL INFO & POI", typeof(GeneralInfoPoi), "GeneralInfoPoiColor")
                };
                // After each page, "back" must return to the very same MainPage instance, so every
                // tile is tapped on one page.
                foreach (var (tile, page, colour) in tiles)
                {
                    phone.Run("tap " + tile);
                    Assert.IsType(page, phone.Top);
                    Assert.Equal((Color)Application.Current.Resources[colour], ((NavigationPage)Application.Current.MainPage).BarBackgroundColor);
                    phone.Run("back");
                    Assert.Same(mainPage, phone.Top);
                }

                // The contact labels are tapped by their visible text, and each opens its own tel:
                // link.
                Assert.Contains("open: tel:+15550100101", phone.Run("tap Congress host,"));
                Assert.Contains("open: tel:+15550100102", phone.Run("tap Partner program host,"));
            }
        }

        [Fact]
        public async Task AboutHost_OpensWithItsText()
        {
            using (var phone = new Phone())
            {
                await phone.Activate();
                // The tap runs right after launch, and both are captured in one output.
                var printed = phone.Start("tap ABOUT HOST");

                Assert.Contains("== AboutSerbia: LORDEREL Belgrade 2018", printed);
                Assert.Contains("label: Short history of Serbia", printed);
                Assert.Contains("label: About VELVEVEL", printed);
            }
        }

        [Fact]
        public async Task CongressAgenda_SendsAndStoresAChangedChoice_AndRevertsItWhenTheServerIsGone()
        {
            using (var phone = new Phone())
            {
                var guid = await phone.Activate();
                // Picking a different national-night option sends it to the server as preference
                // 1. It is then stored on the device as the integer 1, while the server keeps the
                // string "1".
                var printed = phone.Start("tap CONGRESS AGENDA", "tap Delegate with partner", "back");

                Assert.Contains($"national_night: preference=1, guid={guid}", printed);
                Assert.Equal("1", phone.Participants[guid.ToString()].NationalNight);
                Assert.Equal(1, phone.Properties["national_night_preference"]);

                // With the server stopped, the choice "Delegate" cannot be sent, and the stored
                // preference keeps its earlier value of 1.
                phone.StopServer();
                phone.Run("tap CONGRESS AGENDA", "tap Delegate", "back");
                Assert.Equal(1, phone.Properties["national_night_preference"]);
            }
        }

        [Fact]
        public async Task PartnerProgram_SendsAndStoresTheAnswer_AndSendsNothingWhenUnchanged()
        {
            using (var phone = new Phone())
            {
                var guid = await phone.Activate();
                phone.Start("tap PARTNER PROGRAM", "tap Yes", "back");

                Assert.Equal("yes", phone.Participants[guid.ToString()].PartnerProgram);
                Assert.Equal("yes", phone.Properties["partner_program_preference"]);

                // Reopening the page shows "Yes" drawn in the partner-program colour. Because the
                // answer did not change, going back prints no partner_program request.
                var printed = phone.Run("tap PARTNER PROGRAM", "back");
                Assert.Contains("label: Yes [tap " + ((Color)Application.Current.Resources["PartnerProgramColor"]).ToHex() + "]", printed);
                Assert.DoesNotContain("partner_program:", printed);
            }
        }

        [Fact]
        public async Task PostCongressProgram_TracksTheTapAndSendsAndStoresTheAnswer()
        {
            using (var phone = new Phone())
            {
                var guid = await phone.Activate();
                var printed = phone.Start("tap POST CONGRESS PROGRAM", "tap Maybe", "back");

                // Tapping an answer also sends a track event through TrackMyApp.SendUserAction,
                // printed as category / action / label.
                Assert.Contains("track: Post Congress Program / Outside / Maybe", printed);
                // The answer is stored in lower case on both the server and the device, while the
                // button reads "Maybe".
                Assert.Equal("maybe", phone.Participants[guid.ToString()].PostProgram);
                Assert.Equal("maybe", phone.Properties["post_program_preference"]);
            }
        }

        [Fact]
        public async Task BookAdditionalNights_RefusesIncompleteForms_ThenSendsTheBookingAndCloses()
        {
            using (var phone = new Phone())
            {
                var guid = await phone.Activate();
                // Each tap of Book reports only the first missing piece, in this order: a date,
                // the number of persons, a non-empty email, then a valid email.
                var printed = phone.Start(
                    "tap TRANSFER & ACCOMMODATION",
                    "tap Book Additional Nights",
                    "tap Book",
                    "toggle Day Before - 05.09. - 06.09.",
                    "toggle Day After - 08.09. - 09.09.",
                    "tap Book",
                    "tap Two Persons",
                    "tap Book",
                    "type Email = guest",
                    "tap Book",
                    "type Email = guest@example.com",
                    "tap Book");

                var alerts = printed.Split('\n').Where(line => line.StartsWith("alert:")).ToList();
                // The last alert must equal the single entry in the participant's Requests. Single
                // throws unless exactly one booking reached the server.
                Assert.Equal(new[]
                {
                    "alert: Info: You haven't selected any date. [OK]",
                    "alert: Info: You haven't selected number of persons. [OK]",
                    "alert: Info: Please, enter your email. [OK]",
                    "alert: Info: Please, enter valid email. [OK]",
                    "alert: Info: " + phone.Participants[guid.ToString()].Requests.Single() + " [OK]"
                }, alerts);
                // Both toggled days are sent as 1, and "Two Persons" is sent as persons=2.
                Assert.Contains($"hotel_request: guid={guid}, day_before=1, day_after=1, persons=2, email=guest@example.com", printed);
                // A successful booking closes the form, leaving TransferAccommodation on top.
                Assert.IsType<TransferAccommodation>(phone.Top);

                // Without a stored guid nothing is sent, and the busy overlay goes away again.
                phone.Properties.Remove("guid");
                // This second booking is made on the same Phone after the guid was removed from
                // the device properties.
                phone.Run("tap Book Additional Nights", "toggle Day Before - 05.09. - 06.09.", "tap One Person", "type Email = guest@example.com", "tap Book");
                Assert.False(((LORDEREL.view.model.HotelBookingPageViewModel)phone.Top.BindingContext).IsBusy);
            }
        }

        [Fact]
        public async Task OrderTransfer_RefusesEachEmptyFieldInOrderAndAnInvalidEmail_ThenSendsTheOrderAndCloses()
        {
            using (var phone = new Phone())
            {
                var guid = await phone.Activate();
                // Empty fields are reported in the order flight, name, email, phone. The invalid
                // email "ana" is reported only once all four fields are filled.
                var printed = phone.Start(
                    "tap TRANSFER & ACCOMMODATION",
                    "tap Order Transfer",
                    "tap Order",
                    "type Flight code = JU 410",
                    "tap Order",
                    "type Name = Ana Petrovic",
                    "tap Order",
                    "type Email = ana",
                    "tap Order",
                    "type Phone = +381 11 555 0100",
                    "tap Order",
                    "type Email = ana@example.com",
                    "date 2018-09-05",
                    "time 14:30",
                    "tap Order");

                var alerts = printed.Split('\n').Where(line => line.StartsWith("alert:")).ToList();
                Assert.Equal(new[]
                {
                    "alert: Info: Please, enter flight number. [OK]",
                    "alert: Info: Please, enter your name. [OK]",
                    "alert: Info: Please, enter your email. [OK]",
                    "alert: Info: Please, enter your phone number. [OK]",
                    "alert: Info: Please, enter valid email. [OK]",
                    "alert: Info: " + phone.Participants[guid.ToString()].Requests.Single() + " [OK]"
                }, alerts);
                // The date is sent in the current culture's long date format, so the expected text
                // is built the same way. The time is sent with seconds, as 14:30:00.
                var date = new DateTime(2018, 9, 5).ToLongDateString();
                Assert.Contains($"transfer_request: guid={guid}, date={date}, time=14:30:00, flight_code=JU 410, name=Ana Petrovic, email=ana@example.com, phone=+381 11 555 0100", printed);
                Assert.IsType<TransferAccommodation>(phone.Top);
            }
        }

        [Fact]
        public async Task GeneralInfoPoi_OpensTheMapsAppAtAnAttractionAndDialsTheEmergencyNumbers()
        {
            using (var phone = new Phone())
            {
                await phone.Activate();
                var printed = phone.Start("tap GENERAL INFO & POI", "tap Belgrade Zoo", "tap Police", "tap Ambulance", "tap Fire department");

                // The links come out in tap order: first a geo: link whose q part repeats the
                // coordinates and adds the attraction's name URL-encoded, then one tel: link per
                // emergency service.
                var opened = printed.Split('\n').Where(line => line.StartsWith("open:")).ToList();
                Assert.Equal(new[]
                {
                    "open: geo:44.8255037,20.4539821?q=44.8255037,20.4539821(Belgrade%20Zoo)",
                    "open: tel:192",
                    "open: tel:194",
                    "open: tel:193"
                }, opened);
            }
        }
    }
}
