/*
 * Produces quotation comparison DTOs for a project by combining two reads: the comparison
 * definitions from one controller service, and their calculation results from another. Both reads
 * are keyed by project id. Each DTO pairs a comparison with the calculation result that has the
 * same comparison id. The cost estimate queries go down to a single quoter within a comparison.
 * GetCostEstimate translates that quoter's independent cost estimate on its own.
 * GetCostEstimateSummary also finds the quoter's calculation result by quoter id and merges the
 * two into a summary. Lookups go through TryGet extension helpers, which also receive the
 * comparison and quoter names.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Quotations;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class QuotationComparisonQueryDomainService
        : DomainService
        , IQuotationComparisonQueryDomainService
    {
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly IQuotationComparisonCalculationResultControllerService _quotationComparisonCalculationResultControllerService;

        public QuotationComparisonQueryDomainService(
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IQuotationComparisonCalculationResultControllerService quotationComparisonCalculationResultControllerService)
            : base()
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _quotationComparisonCalculationResultControllerService = quotationComparisonCalculationResultControllerService;
        }

        /// <summary>
        /// Builds one DTO per stored comparison. If the comparison read yields null, the ?.
        /// operator short-circuits, data stays null, and an empty array is returned in its place.
        /// </summary>
        public QuotationComparisonDto[] GetAllQuotationComparisons(Guid projectId)
        {
            var quotationComparisons = _quotationComparisonControllerService
                .GetForRead(projectId, false);
            var results = _quotationComparisonCalculationResultControllerService
                .GetForRead(projectId, false);

            var data = quotationComparisons
                ?.Select(quotationComparison =>
                {
                    // The boolean return is ignored, so a comparison with no calculation result
                    // still gets a DTO, built from whatever the out parameter holds. The
                    // infoMessage is discarded.
                    results.TryGetQuotationComparisonCalculationResult(
                        quotationComparison.Id,
                        out var quotationComparisonCalculationResult,
                        out var infoMessage,
                        false);

                    return quotationComparison.ToDto(quotationComparisonCalculationResult);
                })
                .ToArray();

            return data ?? Array.Empty<QuotationComparisonDto>();
        }

        /// <summary>
        /// Single-item counterpart of GetAllQuotationComparisons. Both lookups use the id-only
        /// TryGet overloads, and no empty fallback is applied here.
        /// </summary>
        public QuotationComparisonDto GetQuotationComparison(Guid projectId, Guid quotationComparisonId)
        {
            var quotationComparisonList = _quotationComparisonControllerService
                .GetForRead(projectId, false);
            var results = _quotationComparisonCalculationResultControllerService
               .GetForRead(projectId, false);

            var quotationComparison = quotationComparisonList.TryGetQuotationComparison(quotationComparisonId);
            var result = results.TryGetQuotationComparisonCalculationResult(quotationComparisonId);

            return quotationComparison.ToDto(result);
        }

        public GetQuotationCostEstimateResponse GetCostEstimate(
            Guid projectId,
            GetQuotationCostEstimateRequest request)
        {
            var quotationComparisonList = _quotationComparisonControllerService
               .GetForRead(projectId, false);
            var quotationComparison = quotationComparisonList.TryGetQuotationComparison(request.QuotationComparisonId);
            // Goes from the comparison to its QuoterList and then to the quoter with
            // request.QuoterId, and translates only that quoter's IndependentCostEstimate. The
            // comparison id and name are passed along, and parentQuantity is null.
            var costEstimate = quotationComparison.QuoterList.Quoters
                .TryGetQuoter(request.QuoterId, quotationComparison.Name)
                .IndependentCostEstimate.ToDto<CostEstimateDto>(
                    request.QuotationComparisonId,
                    quotationComparison.Name,
                    parentQuantity: null);

            return new GetQuotationCostEstimateResponse()
            {
                CostEstimate = costEstimate
            };
        }

        /// <summary>
        /// The project id comes from the request's CurrentContext, while the comparison and quoter
        /// ids come from the inner Request.
        /// </summary>
        public GetQuotationCostEstimateSummaryResponse GetCostEstimateSummary(
            RequestBase<GetQuotationCostEstimateSummaryRequest> request)
        {
            var quotationComparisonList = _quotationComparisonControllerService
                .GetForRead(request.CurrentContext.ProjectId, false);
            var results = _quotationComparisonCalculationResultControllerService
               .GetForRead(request.CurrentContext.ProjectId, false);

            var quotationComparison = quotationComparisonList.TryGetQuotationComparison(request.Request.QuotationComparisonId);
            var result = results.TryGetQuotationComparisonCalculationResult(request.Request.QuotationComparisonId);

            var quoter = quotationComparison.QuoterList.Quoters
                .TryGetQuoter(request.Request.QuoterId, quotationComparison.Name);
            // The quoter name used here comes from the definition found above, so the quoter must
            // exist in the comparison before its result is looked up. The estimate definition is
            // then paired with its IndependentCostEstimateCalculationResult to build the summary.
            var quoterResult = result.Results.TryGetQuoterResult(
                request.Request.QuoterId,
                quoter.Name,
                quotationComparison.Name);

            var costEstimateSummary = CostEstimateTranslation.ToSummaryDto(quoter.IndependentCostEstimate,
                quoterResult.IndependentCostEstimateCalculationResult);

            return new GetQuotationCostEstimateSummaryResponse()
            {
                CostEstimateSummary = costEstimateSummary
            };
        }
    }
}
