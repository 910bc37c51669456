using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation
{
    /// <summary>
    /// Base of the screens that allocate the lines of one cost estimate to the codes of a code set:
    /// the estimate comes from the server's cost estimate query service, each line with its
    /// resource and the code of the code set it is allocated to.
    /// </summary>
    public abstract class CostEstimateCodeAllocationViewModelBase : CodeAllocationViewModelBase<CostEstimateLineForAllocationViewModel>
    {
        protected CostEstimateCodeAllocationViewModelBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICodeProvider codeProvider, IResourceProvider resourceProvider, Guid codeSetId)
            : base(clientEventBroker, securityProvider, codeSetId)
        {
            CodeProvider = codeProvider;
            ResourceProvider = resourceProvider;
        }

        protected ICodeProvider CodeProvider { get; }

        protected IResourceProvider ResourceProvider { get; }

        protected abstract CostEstimateDto GetCostEstimate();

        /// <summary>
        /// Whether the code holds an allocation of the line.
        /// </summary>
        protected abstract bool IsAllocatedTo(CodeDataModel code, Guid costEstimateLineId);

        protected virtual CostEstimateLineForAllocationViewModel CreateLine(CostEstimateLineDataModel line, CodeLookupItemViewModel code, ResourceModel resource) =>
            new CostEstimateLineForAllocationViewModel(CodeProvider, line, null, code, ResourceProvider, resource, CodeSetId);

        protected override IEnumerable<CostEstimateLineForAllocationViewModel> GetItems()
        {
            var codes = CodeProvider.TryGetCodeSet(CodeSetId, out var codeSet) ? codeSet.Items.ToArray() : new CodeDataModel[0];
            var lines = GetCostEstimate()?.Lines ?? new List<CostEstimateLineDto>();
            return lines.Select(dto =>
            {
                var code = codes.FirstOrDefault(c => IsAllocatedTo(c, dto.Id));
                ResourceProvider.TryGetResourceModel(dto.ResourceId ?? Guid.Empty, out var resource);
                return CreateLine(new CostEstimateLineDataModel(dto), code == null ? null : new CodeLookupItemViewModel(code), resource);
            }).ToArray();
        }
    }
}
