using System;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// View Model Class for Privilege Information.
    /// </summary>
    public class GroupPrivilegeModel
    {
        /// <summary>
        /// Name of the Privilege
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Id of the Privilege.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Namespace of the privilege. 
        /// </summary>
        public string Namespace { get; set; }

        /// <summary>
        /// Whether or not the privilege is granted.
        /// </summary>
        public bool Granted { get; set; }
    }
}
