namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// View model containing a simple representation of a 
    /// group.
    /// </summary>
    public class GroupShortModel
    {
        /// <summary>
        /// The groups unique id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The name / description of the group.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The API Key for the group.
        /// </summary>
        public string ApiKey { get; set; }
    }
}
