using System;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model class for updating Project List privileges for a user group.
    /// </summary>
    public class UpdateNodePrivilegesForGroupModel
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="UpdateNodePrivilegesForGroupModel"/> class.
        /// </summary>
        public UpdateNodePrivilegesForGroupModel()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="UpdateNodePrivilegesForGroupModel"/> class.
        /// </summary>
        /// <param name="nodeId">Project List node identifier.</param>
        /// <param name="groupId">User group identifier.</param>
        /// <param name="isInherited">Inheritance flag.</param>
        /// <param name="privileges">Hierarchy of privileges of the user group at the specified node.</param>
        public UpdateNodePrivilegesForGroupModel(Guid nodeId, Guid groupId, bool isInherited, GroupPrivilegeNodeModel privileges)
        {
            // NodeId and GroupId are both Guids, so swapped arguments compile. The privileges
            // graph is stored by reference, not copied, so later changes to it show through this
            // model.
            NodeId = nodeId;
            GroupId = groupId;
            IsInherited = isInherited;
            Privileges = privileges;
        }

        /// <summary>
        /// Gets or sets the identifier of the Project List node.
        /// </summary>
        public Guid NodeId { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the user group.
        /// </summary>
        public Guid GroupId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the  privileges of the node are inherited.
        /// </summary>
        public bool IsInherited { get; set; }

        /// <summary>
        /// Gets or sets a graph of privileges for the user group at the node.
        /// </summary>
        public GroupPrivilegeNodeModel Privileges { get; set; }
    }
}
