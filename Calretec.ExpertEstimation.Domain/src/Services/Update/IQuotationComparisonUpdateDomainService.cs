/*
 * Declares the update operations on quotation comparisons and their quoters inside a project.
 * Every member takes the project id first and returns its own response type from the web service
 * contracts. Callers can therefore read each operation's outcome separately.
 */
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IQuotationComparisonUpdateDomainService
    {
        UpdateQuotationComparisonNameResponse UpdateQuotationComparisonName(Guid projectId, UpdateNameRequestDto updateNameRequestDto);
        /// <summary>
        /// Names take a single request DTO, but descriptions, quoter names, notes and factors take
        /// collections, so one call can carry several edits.
        /// </summary>
        UpdateQuotationComparisonDescriptionResponse UpdateQuotationComparisonDescriptions(Guid projectId, List<UpdateDescriptionRequestDto> requests);
        UpdateQuotationComparisonsFieldsResponse UpdateQuotationComparisonFields(Guid projectId, UpdateQuotationComparisonsFieldsRequest request);
        UpdateQuotationResourcesResponse UpdateQuotationResources(Guid projectId, Guid comparisonId, List<QuotationComparisonResourceDto> dtos);
        /// <summary>
        /// The cost estimate and the managed defines are addressed down to one quoter through the
        /// comparison id and the quoter id.
        /// </summary>
        UpdateQuotationCostEstimateResponse UpdateCostEstimate(Guid projectId, Guid quotationComparisonId, Guid quoterId, Calretec.ExpertEstimation.Dtos.CostEstimates.UpdateCostEstimateDto costEstimate);
        UpdateQuoterFieldsResponse UpdateQuoterFields(Guid projectId, UpdateQuoterFieldsRequestDto[] request);
        UpdateQuoterNameResponse UpdateQuoterName(Guid projectId, List<UpdateQuoterNameRequestDto> requests);
        UpdateQuoterNotesResponse UpdateQuoterNotes(Guid projectId, List<UpdateQuoterNotesRequestDto> requests);
        UpdateQuoterFactorResponse UpdateQuoterFactor(Guid projectId, List<UpdateQuoterFactorRequestDto> requests);
        /// <summary>
        /// Direct and overhead items arrive as separate sequences of the same DTO type.
        /// insertResources is a flag, and lastLineNumber, requestLockScope and clientId come from
        /// the caller.
        /// </summary>
        AutoCreateResourceResponse AutoCreateResource(Guid projectId, Guid quotationComparisonId, IEnumerable<CreateResourceCostScheduleRequestDto> directItems, IEnumerable<CreateResourceCostScheduleRequestDto> overheadItems, bool insertResources, int lastLineNumber, Guid requestLockScope, int clientId);
        SaveManagedDefinesForQuotationComparisonResponse SaveManagedDefines(Guid projectId, Guid comparisonId, Guid quoterId, Calretec.ExpertEstimation.Dtos.CostEstimates.ManagedDefineListDto data);
    }
}
