namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Represents a simple security group.
    /// </summary>
    internal class NewSecurityGroupModel
    {
        /// <summary>
        /// The name of the group.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The API key, if enabled for the group
        /// </summary>
        public string ApiKey { get; set; }
    }
}
