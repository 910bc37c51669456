using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UsageTree
{
    /// <summary>
    /// Asks for the usage tree of the given resources (null: every resource); the handler sets
    /// UsageTree, whose root holds one child node per resource. ShowResourceAssignments adds the
    /// lines each resource is assigned to.
    /// </summary>
    public class ResourceUsageTreeClientRequest : ClientRequestBase
    {
        public ResourceUsageTreeClientRequest(Guid[] resourceIds, bool showResourceAssignments)
        {
            ResourceIds = resourceIds;
            ShowResourceAssignments = showResourceAssignments;
        }

        public Guid[] ResourceIds { get; }

        public bool ShowResourceAssignments { get; }

        public TreeNodeModel<IAmAResourceUsageTreeNode> UsageTree { get; set; }
    }
}
