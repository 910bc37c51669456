namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model bound during Admin user and group creation and update operations
    /// </summary>
    public class NewUserGroupModel
    {
        /// <summary>
        /// Holds the Username of the group or user that is being created or updated
        /// </summary>
        public string Username { get; set; }
    }
}
