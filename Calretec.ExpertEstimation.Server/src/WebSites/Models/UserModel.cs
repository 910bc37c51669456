using System;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// View model containing a user.
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// Administrator flag.
        /// </summary>
        public bool IsAdministrator { get; set; }

        /// <summary>
        /// A list of group ids that are associated to the user.
        /// </summary>
        public Guid[] GroupIds { get; set; }
    }
}
