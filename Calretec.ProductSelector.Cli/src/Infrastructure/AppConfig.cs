/*
 * Supplies the base URLs as an IApplicationConfiguration. The Web API URL is derived by appending
 * api/ to the current extranet URL, so that URL needs a trailing slash.
 */
using Calretec.ProductSelector.Core.Engine;

namespace Calretec.ProductSelector.Cli.Infrastructure
{
    public class AppConfig : IApplicationConfiguration
    {
        public string ExtranetUrl { get; private set; } = "https://portal.vendor.example/";

        public string ExtranetWebApiUrl => this.ExtranetUrl + "api/";
        
        public string ServicesUrl => "https://api.vendor.example/";

        /// <summary>
        /// Stores the argument unchecked, even null; Initialise puts the default back when the
        /// value is null or blank.
        /// </summary>
        public void SetExtranetOverride(string? extranetUrl)
        {
            this.ExtranetUrl = extranetUrl!;
        }
        
        public void Initialise()
        {
            if (string.IsNullOrWhiteSpace(this.ExtranetUrl))
            {
                this.ExtranetUrl = "https://portal.vendor.example/";
            }
        }
    }

}
