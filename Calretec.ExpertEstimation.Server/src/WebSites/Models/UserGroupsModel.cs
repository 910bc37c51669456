namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model that contains a list of groups and the users groups
    /// </summary>
    public class UserGroupsModel
    {
        /// <summary>
        /// Selected
        /// </summary>
        public string[] SelectedGroups { get; set; }

        /// <summary>
        /// Groups
        /// </summary>
        public GroupShortModel[] AllGroups { get; set; }
    }
}
