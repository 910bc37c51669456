namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// The Broadcast Message model
    /// </summary>
    public class BroadcastMessageModel
    {
        /// <summary>
        /// Gets or sets the message text to broadcast
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the contact details for the broadcaster
        /// </summary>
        public string ContactDetails { get; set; }
    }
}
