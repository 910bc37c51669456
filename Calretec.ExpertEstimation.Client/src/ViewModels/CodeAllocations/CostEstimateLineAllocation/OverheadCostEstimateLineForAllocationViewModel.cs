/*
 * Wraps an overhead cost estimate line for code allocation and adds no behaviour of its own: every
 * constructor argument is passed unchanged to the shared base view model, and a nested delegate
 * type describes how instances are created.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation
{
    public class OverheadCostEstimateLineForAllocationViewModel : CostEstimateLineForAllocationViewModel
    {
        #region ctor

        /// <summary>
        /// Default nulls for the resource and matrix template codes are forwarded as null.
        /// </summary>
        public OverheadCostEstimateLineForAllocationViewModel(ICodeProvider codeProvider,
            ICostEstimateLineDataModel costEstimateLineDto, CostEstimateLineResultDto costEstimateLineResultDto, 
            CodeLookupItemViewModel code, IResourceProvider resourceProvider, ResourceModel resourceModel,
            Guid codeSetId, CodeDataModel resourceCode = null, CodeDataModel matrixTemplateCode = null) : base(codeProvider,
                costEstimateLineDto, costEstimateLineResultDto, code, resourceProvider, resourceModel, codeSetId, resourceCode, matrixTemplateCode)
        { }

        #endregion ctor

        #region Factory

        /// <summary>
        /// Takes the constructor's parameters in the same order but without the code provider and
        /// resource provider, so whatever binds this delegate must supply those two itself.
        /// </summary>
        public delegate OverheadCostEstimateLineForAllocationViewModel Factory(ICostEstimateLineDataModel costEstimateLineDto,
            CostEstimateLineResultDto costEstimateLineResultDto, CodeLookupItemViewModel code, ResourceModel resourceModel,
            Guid codeSetId, CodeDataModel resourceCode = null, CodeDataModel matrixTemplateCode = null);

        #endregion Factory
    }
}
