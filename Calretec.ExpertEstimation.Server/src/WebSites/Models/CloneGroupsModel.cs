using System;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Clone Group Request parameters.
    /// Used to request a server to clone the group and it's settings onto another server.
    /// </summary>
    public class CloneGroupsModel
    {
        /// <summary>
        /// Empty constructor for serialisation purposes.
        /// </summary>
        public CloneGroupsModel() { }

        /// <summary>
        /// Construct a new clone group configuration request.
        /// </summary>
        /// <param name="nodeId">The node to clone into.</param>
        /// <param name="groupId">the group id to copy onto the server node.</param>
        /// <param name="donorNodeId">the clone group's node id.</param>
        /// <param name="donorGroupId">The clone groups group id.</param>
        public CloneGroupsModel(Guid nodeId, Guid groupId, Guid donorNodeId, Guid donorGroupId)
        {
            // The constructor takes target node, target group, donor node, donor group. All four
            // are Guids, so passing them in another order still compiles and silently clones the
            // wrong way.
            NodeId = nodeId;
            DonorNodeId = donorNodeId;
            GroupId = groupId;
            DonorGroupId = donorGroupId;
        }

        /// <summary>
        /// Target Node Id. To clone groups into.
        /// </summary>
        public Guid NodeId { get; set; }

        /// <summary>
        /// Donor Node Id. To clone configuration from.
        /// </summary>
        public Guid DonorNodeId { get; set; }

        /// <summary>
        /// Target Group Id. To clone group settings to.
        /// </summary>
        public Guid GroupId { get; set; }

        /// <summary>
        /// Donor Group Id. To clone settings from.
        /// </summary>
        public Guid DonorGroupId { get; set; }
    }
}
