using Serilog;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace zalvaRel
{
    public static class Helper
    {
        // The two lists share their order: a label's index is its code's index.
        public static readonly string[] SupportedCultures_Code = { "it-IT", "en-US" };
        public static readonly string[] SupportedCultures_Label = { "Italiano", "English" };

        /// <summary>
        /// Checks the user's name and password with the site; false also when it can't be reached.
        /// </summary>
        public static bool Login(string loginName, string password)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "userID", loginName }, { "password", password } });
            try
            {
                using (var httpClient = new HttpClient())
                {
                    return httpClient.PostAsync(Properties.Settings.Default.PublicUrl + "api/login", form).Result.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error($"Login: exception {ex}");
                return false;
            }
        }
    }
}
