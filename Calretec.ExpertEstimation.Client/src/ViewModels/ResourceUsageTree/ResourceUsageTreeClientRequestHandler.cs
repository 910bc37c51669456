using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceUsageTree
{
    /// <summary>
    /// Answers the resource usage tree request (the Resource Usage Tree report): one node per
    /// requested resource (every resource of the project when no ids are given; ids of resources
    /// the project does not hold are skipped), with its usages and, when asked, its assignments.
    /// The root stands for the whole selection and has no node model of its own. The handler is
    /// made and subscribed when the container is built; the builder and the resource provider
    /// (and the server clients behind them) are made on the first request.
    /// </summary>
    public class ResourceUsageTreeClientRequestHandler : IHandle<ResourceUsageTreeClientRequest>
    {
        private readonly Lazy<IResourceUsageTreeBuilder> _resourceUsageTreeBuilder;
        private readonly Lazy<IResourceProvider> _resourceProvider;

        public ResourceUsageTreeClientRequestHandler(Lazy<IResourceUsageTreeBuilder> resourceUsageTreeBuilder, Lazy<IResourceProvider> resourceProvider)
        {
            _resourceUsageTreeBuilder = resourceUsageTreeBuilder;
            _resourceProvider = resourceProvider;
        }

        public void Handle(ResourceUsageTreeClientRequest request)
        {
            var resourceProvider = _resourceProvider.Value;
            var resources = request.ResourceIds == null
                ? resourceProvider.GetLocalResources()
                : request.ResourceIds
                    .Select(id => resourceProvider.TryGetResourceModel(id, out var resource) ? resource : null)
                    .WithoutNullElements()
                    .ToArray();

            var resourceUsageTreeBuilder = _resourceUsageTreeBuilder.Value;
            var tree = new TreeDataStructure<IAmAResourceUsageTreeNode>();
            foreach (ResourceModel resource in resources)
            {
                resourceUsageTreeBuilder.ExecuteForUsage(tree, resource);
                if (request.ShowResourceAssignments)
                {
                    resourceUsageTreeBuilder.ExecuteForAssignments(tree, resource);
                }
            }

            var usageTree = new TreeNodeModel<IAmAResourceUsageTreeNode>(null);
            usageTree.ChildNodes.AddRange(tree.ChildNodes);
            request.UsageTree = usageTree;
            request.IsHandled = true;
        }
    }
}
