/*
 * Defines a cost estimate line view model for allocation that adds no members of its own. Its
 * constructor forwards every argument unchanged and in the same order to
 * CostEstimateLineForAllocationViewModel. A Factory delegate describes how callers request
 * instances.
 */
using System;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation;

public class MatrixTemplateCostEstimateLineForAllocationViewModel : CostEstimateLineForAllocationViewModel
{
    /// <summary>
    /// Both optional codes default to null and are passed on as null when omitted, so the base
    /// constructor decides how a missing resource or matrix template code is handled.
    /// </summary>
    public MatrixTemplateCostEstimateLineForAllocationViewModel(
        ICodeProvider codeProvider,
        ICostEstimateLineDataModel costEstimateLineDto,
        CostEstimateLineResultDto costEstimateLineResultDto,
        CodeLookupItemViewModel code,
        IResourceProvider resourceProvider,
        ResourceModel resourceModel,
        Guid codeSetId,
        CodeDataModel resourceCode = null,
        CodeDataModel matrixTemplateCode = null) 
        : base(codeProvider, costEstimateLineDto, costEstimateLineResultDto, code, resourceProvider, resourceModel, codeSetId, resourceCode, matrixTemplateCode)
    {
    }

    /// <summary>
    /// Takes the constructor's parameters except codeProvider and resourceProvider, so callers of
    /// the factory never pass the two providers; whatever binds this delegate must supply them when
    /// building the instance.
    /// </summary>
    public delegate MatrixTemplateCostEstimateLineForAllocationViewModel Factory(
        ICostEstimateLineDataModel costEstimateLineDto,
        CostEstimateLineResultDto costEstimateLineResultDto,
        CodeLookupItemViewModel code,
        ResourceModel resourceModel,
        Guid codeSetId,
        CodeDataModel resourceCode = null,
        CodeDataModel matrixTemplateCode = null);
}
