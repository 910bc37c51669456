using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// View Model class used for transferring data about groups and users.
    /// This should allow for selecting users to be included in a group.
    /// </summary>
    internal class GroupUsersModel
    {
        /// <summary>
        /// List of users in the system.
        /// </summary>
        public UserShortModel[] AllUsers { get; set; }

        /// <summary>
        /// List of users assigned to the group.
        /// </summary>
        public string[] SelectedUsers { get; set; }
    }
}
