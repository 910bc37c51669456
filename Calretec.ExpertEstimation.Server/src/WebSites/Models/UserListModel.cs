namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model containing list of users
    /// </summary>
    public class UserListModel
    {
        /// <summary>
        /// List of users in the system.
        /// </summary>
        public UserShortModel[] Users { get; set; }
    }
}
