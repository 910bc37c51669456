using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Represents the privileges assigned to the current node.
    /// </summary>
    public class ProjectListNodePrivilegeModel
    {
        /// <summary>
        /// Initialization.
        /// </summary>
        public ProjectListNodePrivilegeModel()
        {
            // Starts with an empty list, so a node with no privileges enumerates as empty rather
            // than null.
            this.Privileges = new List<GroupPrivilegeModel>();
        }

        /// <summary>
        /// The group being displayed.
        /// </summary>
        public Guid GroupId { get; set; }

        /// <summary>
        /// The group name.
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// The group privileges.
        /// </summary>
        public IEnumerable<GroupPrivilegeModel> Privileges { get; set; }

        /// <summary>
        /// The node id.
        /// </summary>
        public Guid NodeId { get; set; }
    }
}
