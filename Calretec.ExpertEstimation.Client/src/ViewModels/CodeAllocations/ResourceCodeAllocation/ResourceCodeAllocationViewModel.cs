/*
 * Builds the rows of the resource code allocation view by wrapping the resource provider's local
 * resources, sorted by name, in row view models. The code set id and the other dependencies are
 * passed unchanged to CodeAllocationViewModelBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.ResourceCodeAllocation
{
    /// <summary>
    /// The project's resources for allocation to the codes of a code set, from the resource provider.
    /// </summary>
    [ViewId(ViewIdReference.ResourceCodeAllocationViewModelViewId)]
    public class ResourceCodeAllocationViewModel : CodeAllocationViewModelBase<ResourceForAllocationViewModel>
    {
        private readonly IResourceProvider _resourceProvider;

        public ResourceCodeAllocationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IResourceProvider resourceProvider, Guid codeSetId)
            : base(clientEventBroker, securityProvider, codeSetId)
        {
            _resourceProvider = resourceProvider;
            DisplayName = "Resource Code Allocation";
        }

        /// <summary>
        /// OrderBy uses the default string comparer, so rows sort by name in culture-aware order.
        /// The query is lazy: it runs, and builds new row view models, each time the result is
        /// enumerated.
        /// </summary>
        protected override IEnumerable<ResourceForAllocationViewModel> GetItems() =>
            _resourceProvider.GetLocalResources().OrderBy(resource => resource.Name).Select(resource => new ResourceForAllocationViewModel(resource));
    }
}
