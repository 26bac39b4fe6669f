/*
 * Talks to the authentication server over JSON: logging in and out, checking usernames and
 * mobile-server GUIDs, registering users, and listing or updating mobile servers. All requests go
 * through App.HttpClient, and request bodies are Json.NET JSON sent as UTF-8 application/json.
 * Each instance also holds a cookie container, login data, a server list and its own
 * AuthServerClient, built from CookiesHandler and ServerUrl. The login, username, update and GUID
 * checks turn any exception into false, while GetMyMobileServers, LogoutAsync and RegisterUser let
 * exceptions reach the caller.
 */
using API.Mobile.CT3.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model
{
    public class AuthServerData
    {

        public CookieContainer Cookies { get; set; } = new CookieContainer();
        public ApiLoginModel LoginData { get; set; } = new ApiLoginModel();
        public List<MobileServer> MobileServers { get; set; } = new List<MobileServer>();
        public HttpClientHandler CookiesHandler { get; set; } = new HttpClientHandler();

        /// <summary>
        /// ServerUrl is read here, so changing it later only affects instances created afterwards.
        /// A relative or malformed URL makes new Uri throw, and then construction fails.
        /// </summary>
        public AuthServerData()
        {
            AuthServerClient = new HttpClient(CookiesHandler)
            {
                BaseAddress = new Uri(ServerUrl)
            };


            // The Accept list is cleared first, so application/json is the only media type these
            // default headers ask for.
            AuthServerClient.DefaultRequestHeaders.Accept.Clear();
            AuthServerClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

        }

        /// <summary>
        /// The authentication server's base address, read when an AuthServerData is created.
        /// </summary>
        public static string ServerUrl { get; set; } = "https://auth-server.example";

        public Guid ClientId { get; set; }

        public HttpClient AuthServerClient { get; set; }
        /// <summary>
        /// Returns null, not an empty list, when the status is not 2xx. On success the body must be
        /// a JSON array of servers. Network or parse errors are not caught here.
        /// </summary>
        public async Task<List<MobileServer>> GetMyMobileServers(string path)
        {
            List<MobileServer> mobileServers = null;

            HttpResponseMessage Res = await App.HttpClient.GetAsync(path);

            if (Res.IsSuccessStatusCode )
            {
                mobileServers = JsonConvert.DeserializeObject<List<MobileServer>>(await Res.Content.ReadAsStringAsync());
            }

            return mobileServers;
        }

        /// <summary>
        /// True only for a 2xx reply. Network, serialization and any other exceptions also give
        /// false, so a caller cannot tell a rejected login from an unreachable server.
        /// </summary>
        public async Task<bool> LoginAsync(ApiLoginModel loginInfo)
        {
            try
            {
                StringContent content = new StringContent(JsonConvert.SerializeObject(loginInfo), Encoding.UTF8, "application/json");

                HttpResponseMessage retJson = await App.HttpClient.PostAsync("api/ApplicationUsers/ApiLogin", content).ConfigureAwait(false);


                if (retJson.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task LogoutAsync()
        {
            // The body is the JSON string "" (two quote characters). The reply is not checked, and
            // exceptions propagate.
            StringContent content = new StringContent(JsonConvert.SerializeObject(string.Empty), Encoding.UTF8, "application/json");

            HttpResponseMessage retJson = await App.HttpClient.PostAsync("api/ApplicationUsers/ApiLogOff", content);
        }

        /// <summary>
        /// The username is sent as a JSON string literal, and a 2xx status alone yields true.
        /// </summary>
        public async Task<bool> UsernameAvailable(string username)
        {

            try
            {
                StringContent content = new StringContent(JsonConvert.SerializeObject(username), Encoding.UTF8, "application/json");

                HttpResponseMessage retJson = await App.HttpClient.PostAsync("api/ApplicationUsers/VerifyUsername", content);


                if (retJson.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// EnsureSuccessStatusCode throws on a non-2xx status, and the catch turns that into false.
        /// A 2xx reply whose body is not valid JSON for a MobileServer also ends in false.
        /// </summary>
        public async static Task<bool> UpdateMobileServerAsync(MobileServer mobileServer)
        {
            try
            {
                StringContent content = new StringContent(JsonConvert.SerializeObject(mobileServer), Encoding.UTF8, "application/json");

                HttpResponseMessage response = await App.HttpClient.PutAsync("api/MobileServers/" + mobileServer.Id, content);

                response.EnsureSuccessStatusCode();

                MobileServer ms = JsonConvert.DeserializeObject<MobileServer>(await response.Content.ReadAsStringAsync());

                return true;

            }
            catch
            {
                return false;
            }

        }

        public async Task<bool> VerifyGuid(string guid)
        {
            try
            {
                StringContent content = new StringContent(JsonConvert.SerializeObject(guid), Encoding.UTF8, "application/json");

                HttpResponseMessage response = await App.HttpClient.PostAsync("api/MobileServers/VerifyGuid", content);

                // The status code is not checked; only the body decides. An empty body
                // deserializes to null, so reading Valid throws, and the catch returns false.
                VerifyGuidModel verifyGuidModel = (VerifyGuidModel)JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync(), typeof(VerifyGuidModel));

                return verifyGuidModel.Valid;

            }
            catch (Exception)
            {

                return false;
            }

        }

        /// <summary>
        /// Unlike the checks above, nothing is caught here, so network or serialization errors
        /// reach the caller.
        /// </summary>
        public async Task<bool> RegisterUser(RegisterViewModel model)
        {
            StringContent content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");

            HttpResponseMessage retJson = await App.HttpClient.PostAsync("api/ApplicationUsers/ApiRegister", content);


            if (retJson.IsSuccessStatusCode)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
