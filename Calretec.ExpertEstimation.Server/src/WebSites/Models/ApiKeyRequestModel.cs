namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Represents a simple API key.
    /// </summary>
    public class ApiKeyRequestModel
    {
        /// <summary>
        /// ApiKey to use for API key requests.
        /// </summary>
        public string ApiKey { get; set; }
    }
}
