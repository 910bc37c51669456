/*
 * Builds a LicenceAllocator whose client goes through the system proxy with the current user's
 * default credentials. The client targets the calling application's services address, and licences
 * are decoded with a key taken from the string table.
 */
using System;
using System.Net;
using System.Net.Http;
using App.Resources;
using Calretec.InterApp.SystemInformation;

namespace Calretec.InterApp.Licensing
{
    public class LicenceAllocatorFactory
    {
        public static LicenceAllocator GetLicenceAllocator()
        {
            var handler = new HttpClientHandler
            {
                Proxy = WebRequest.GetSystemWebProxy()
            };
            handler.Proxy.Credentials = CredentialCache.DefaultCredentials;
            var httpClient = new HttpClient(handler);
            httpClient.BaseAddress = new Uri(CallingApplication.ServicesUri);
            var decoder = new LicenceDecoder(StringTable.GetString38());
            return new LicenceAllocator(httpClient, decoder);
        }
    }
}
