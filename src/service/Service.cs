/*
 * Sends the app's registration and preference requests to one endpoint. Every method follows the
 * same sequence: add the fields, add a mode value, post, read the body, then dispose the response
 * and the client in finally. No method checks the HTTP status code, so the body of an error page
 * comes back like any other reply.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace LORDEREL.service {
    /// <summary>
    /// Each method posts a form-encoded body to one endpoint, and the "mode" field selects the
    /// operation. Every method returns the raw response body as a string, or "" when the request
    /// throws HttpRequestException or times out.
    /// </summary>
    class Service {
        /// <summary>
        /// Because this is an expression-bodied property, the environment variable is read again on
        /// every request. A change made at runtime therefore affects the next call. The fixed URL
        /// is used only when the variable is unset.
        /// </summary>
        private static string SERVICE_URL => Environment.GetEnvironmentVariable("SERVICE_URL") ?? "https://congress-app.example/service.php";

        public static async Task<string> SendActivationCodeRequest(string email)
        {
            // Each call creates its own client, and finally disposes of it, so nothing is shared
            // between requests.
            HttpClient httpClient = new HttpClient();
            // This starts as null so that the ?. in finally skips disposal when PostAsync throws
            // before a response is assigned.
            HttpResponseMessage response = null;
            // This initial value is what the caller gets back when either caught exception occurs.
            string responseMessage = "";
            try
            {
                var values = new List<KeyValuePair<string, string>>();
                values.Add(new KeyValuePair<string, string>("email", email));
                values.Add(new KeyValuePair<string, string>("mode", "activation_code_request"));
                var requestContent = new FormUrlEncodedContent(values);
                // PostAsync completes normally for statuses such as 404 or 500, so their bodies
                // are read and returned too.
                response = await httpClient.PostAsync(SERVICE_URL, requestContent);
                // A timeout surfaces as TaskCanceledException and gives "". A null argument fails
                // when the content is built and propagates to the caller.
                responseMessage = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException err) { }
            catch (TaskCanceledException err) { }
            finally { response?.Dispose(); httpClient.Dispose(); }
            return responseMessage;
        }

        /// <summary>
        /// Registers the device under the given guid and company, using mode app_activation.
        /// </summary>
        public static async Task<string> RegisterNewUser(string company, Guid newGuid, string device)
        {
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response = null;
            string responseMessage = "";
            try
            {
                var values = new List<KeyValuePair<string, string>>();
                values.Add(new KeyValuePair<string, string>("company", company));
                values.Add(new KeyValuePair<string, string>("device", device));
                // Guid.ToString uses the default format: 32 hex digits in 8-4-4-4-12 groups
                // separated by hyphens.
                values.Add(new KeyValuePair<string, string>("guid", newGuid.ToString()));
                values.Add(new KeyValuePair<string, string>("mode", "app_activation"));
                var requestContent = new FormUrlEncodedContent(values);
                response = await httpClient.PostAsync(SERVICE_URL, requestContent);
                responseMessage = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException err) { }
            catch (TaskCanceledException err) { }
            finally { response?.Dispose(); httpClient.Dispose(); }
            return responseMessage;
        }

        /// <summary>
        /// Sends a transfer request. The flight code, name, email and phone are passed through
        /// without checks.
        /// </summary>
        public static async Task<string> SendAirportTransferRequest(Guid guid, DateTime date, TimeSpan time, string flightCode, string name, string email, string phone)
        {
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response = null;
            string responseMessage = "";
            try
            {
                var values = new List<KeyValuePair<string, string>>();
                values.Add(new KeyValuePair<string, string>("guid", guid.ToString()));
                // ToLongDateString follows the device's current culture, so the weekday and month
                // names and their order vary from one device locale to another.
                values.Add(new KeyValuePair<string, string>("date", date.ToLongDateString()));
                // TimeSpan.ToString always uses the invariant [-][d.]hh:mm:ss[.fffffff] form, so
                // half past two in the afternoon is sent as 14:30:00.
                values.Add(new KeyValuePair<string, string>("time", time.ToString()));
                values.Add(new KeyValuePair<string, string>("flight_code", flightCode));
                values.Add(new KeyValuePair<string, string>("name", name));
                values.Add(new KeyValuePair<string, string>("email", email));
                values.Add(new KeyValuePair<string, string>("phone", phone));
                values.Add(new KeyValuePair<string, string>("mode", "transfer_request"));
                var requestContent = new FormUrlEncodedContent(values);
                response = await httpClient.PostAsync(SERVICE_URL, requestContent);
                responseMessage = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException err) { }
            catch (TaskCanceledException err) { }
            finally { response?.Dispose(); httpClient.Dispose(); }
            return responseMessage;
        }

        /// <summary>
        /// Sends a hotel request with two day flags and a person count.
        /// </summary>
        public static async Task<string> SendHotelRequest(Guid guid, bool dayBeforeSelected, bool dayAfterSelected, int persons, string email)
        {
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response = null;

            string responseMessage = "";
            try
            {
                var values = new List<KeyValuePair<string, string>>();
                values.Add(new KeyValuePair<string, string>("guid", guid.ToString()));
                // The flags are sent as "1" or "0", not as bool.ToString's "True" or "False".
                values.Add(new KeyValuePair<string, string>("day_before", dayBeforeSelected ? "1" : "0"));
                values.Add(new KeyValuePair<string, string>("day_after", dayAfterSelected ? "1" : "0"));
                // There is no range check, so zero or negative counts are sent as given.
                values.Add(new KeyValuePair<string, string>("persons", persons.ToString()));
                values.Add(new KeyValuePair<string, string>("email", email));
                values.Add(new KeyValuePair<string, string>("mode", "hotel_request"));
                var requestContent = new FormUrlEncodedContent(values);
                response = await httpClient.PostAsync(SERVICE_URL, requestContent);
                responseMessage = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException err) { }
            catch (TaskCanceledException err) { }
            finally { response?.Dispose(); httpClient.Dispose(); }
            return responseMessage;
        }

        /// <summary>
        /// The preference is sent as its decimal string, with no check on its range.
        /// </summary>
        public static async Task<string> UpdateNationalNightPreference(Guid guid, int preference)
        {
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response = null;
            string responseMessage = "";
            try
            {
                var values = new List<KeyValuePair<string, string>>();
                // The field order here differs from the other methods, with preference first.
                // Because the body is form-encoded by name, only the position in the body changes.
                values.Add(new KeyValuePair<string, string>("preference", preference.ToString()));
                values.Add(new KeyValuePair<string, string>("guid", guid.ToString()));
                values.Add(new KeyValuePair<string, string>("mode", "national_night"));
                var requestContent = new FormUrlEncodedContent(values);
                response = await httpClient.PostAsync(SERVICE_URL, requestContent);
                responseMessage = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException err) { }
            catch (TaskCanceledException err) { }
            finally { response?.Dispose(); httpClient.Dispose(); }
            return responseMessage;
        }

        /// <summary>
        /// The same name, partner_program, serves as both the field carrying the preference and the
        /// mode value.
        /// </summary>
        public static async Task<string> UpdatePartnerProgramPreference(Guid guid, string preference)
        {
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response = null;
            string responseMessage = "";
            try
            {
                var values = new List<KeyValuePair<string, string>>();
                // The preference string is sent unchanged, and FormUrlEncodedContent
                // percent-encodes it.
                values.Add(new KeyValuePair<string, string>("partner_program", preference));
                values.Add(new KeyValuePair<string, string>("guid", guid.ToString()));
                values.Add(new KeyValuePair<string, string>("mode", "partner_program"));
                var requestContent = new FormUrlEncodedContent(values);
                response = await httpClient.PostAsync(SERVICE_URL, requestContent);
                responseMessage = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException err) { }
            catch (TaskCanceledException err) { }
            finally { response?.Dispose(); httpClient.Dispose(); }
            return responseMessage;
        }

        /// <summary>
        /// On the wire, the field and the mode are both named post_program, not "post congress".
        /// </summary>
        public static async Task<string> UpdatePostCongressPreference(Guid guid, string preference)
        {
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response = null;
            string responseMessage = "";
            try
            {
                var values = new List<KeyValuePair<string, string>>();
                // Like the partner program method, this one sends the caller's string as is.
                values.Add(new KeyValuePair<string, string>("post_program", preference));
                values.Add(new KeyValuePair<string, string>("guid", guid.ToString()));
                values.Add(new KeyValuePair<string, string>("mode", "post_program"));
                var requestContent = new FormUrlEncodedContent(values);
                response = await httpClient.PostAsync(SERVICE_URL, requestContent);
                responseMessage = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException err) { }
            catch (TaskCanceledException err) { }
            finally { response?.Dispose(); httpClient.Dispose(); }
            // This returns an empty string after a caught failure. Otherwise it returns whatever
            // body the server sent, whatever the status.
            return responseMessage;
        }
    }
}
