/*
 * Each test stops the Phone's server, either before launch or after Activate, and then reads the
 * captured screen output. The connection alert is matched as one exact line. The typed input is
 * looked for only in the text printed after that alert, which is the page as shown after the
 * failed send.
 */
using System.Linq;
using System.Threading.Tasks;
using LORDEREL.service;
using Xunit;

namespace LORDEREL.Tests
{
    /// <summary>
    /// The rules the features rest on: with the server out of reach, Service returns "" and the pages
    /// show their connection alert, keep their input and store nothing.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The same alert text is expected from every page whose server call comes back empty.
        /// </summary>
        const string ConnectionAlert = "alert: Info: An error has occurred. Please, check your internet connection. [OK]";

        [Fact]
        public async Task ServerGone_ActivationCodeRequestShowsTheConnectionAlertAndKeepsTheEmail()
        {
            using (var phone = new Phone())
            {
                // Stopping the server before Start means the registration page runs with no server
                // at all.
                phone.StopServer();
                Assert.Equal("", await Service.SendActivationCodeRequest("attendee@example.com"));

                var printed = phone.Start("type enter your email = attendee@example.com", "tap Request activation code");
                Assert.Contains(ConnectionAlert, printed);
                // After the alert, the page output must end with the entry still holding the typed
                // email, followed by the button. Carriage returns are stripped so the check holds
                // with either line ending.
                Assert.EndsWith("entry: enter your email = attendee@example.com\nbutton: Request activation code\n", printed.Replace("\r", ""));
            }
        }

        [Fact]
        public async Task ServerGone_FormsStayOpenWithTheirInputAndAnswersAreNotStored()
        {
            using (var phone = new Phone())
            {
                // Activate runs while the server is still up, so the device has a guid and only
                // the later sends fail.
                await phone.Activate();
                phone.StopServer();
                phone.Start("tap TRANSFER & ACCOMMODATION");

                var booking = phone.Run("tap Book Additional Nights", "toggle Day After - 08.09. - 09.09.", "tap One Person", "type Email = guest@example.com", "tap Book");
                Assert.Contains(ConnectionAlert, booking);
                Assert.IsType<HotelBookingPage>(phone.Top);
                // Only the text after the alert is searched, so the email found there is the one
                // still shown on the form after the failed send.
                Assert.Contains("entry: Email = guest@example.com", booking.Split(ConnectionAlert).Last());

                var transfer = phone.Run("back", "tap Order Transfer", "type Flight code = JU 410", "type Name = Ana", "type Email = ana@example.com", "type Phone = 555", "tap Order");
                Assert.Contains(ConnectionAlert, transfer);
                Assert.IsType<OrderTransferPage>(phone.Top);
                Assert.Contains("entry: Flight code = JU 410", transfer.Split(ConnectionAlert).Last());

                // Answers that could not be sent leave no preference key in Properties.
                phone.Run("back", "back", "tap PARTNER PROGRAM", "tap Yes", "back", "tap POST CONGRESS PROGRAM", "tap No", "back");
                Assert.False(phone.Properties.ContainsKey("partner_program_preference"));
                Assert.False(phone.Properties.ContainsKey("post_program_preference"));
            }
        }
    }
}
