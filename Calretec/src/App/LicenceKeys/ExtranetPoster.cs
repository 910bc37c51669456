/*
 * Serializes any value with SerializationHelper and posts it as a string body to a path relative
 * to the calling application's extranet address; the response is never read or checked.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Calretec.InterApp;

namespace App.LicenceKeys
{
    internal static class ExtranetPoster
    {
        public static async Task PostPayload<T>(string uri, T data)
        {
            var httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri(Calretec.InterApp.SystemInformation.CallingApplication.ExtranetUri);
            var serializedData = SerializationHelper.SerializeToString(data);
            await httpClient.PostAsync(uri, new StringContent(serializedData));
        }
    }
}
