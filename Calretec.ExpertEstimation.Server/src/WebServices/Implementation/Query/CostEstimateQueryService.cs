/*
 * Answers cost-estimate queries by forwarding each request to the domain query service for its
 * kind of item: direct or overhead schedule items, group resources, matrix templates, quotations
 * or subcontractor comparisons. Most methods wrap the request together with _currentContext in a
 * RequestBase, while the comparison services take the current project id and the bare request
 * instead. The two schedule-wide list queries overwrite request.ProjectId from the context before
 * forwarding. GetAllCostEstimateMatrixItemUsage is the only method that combines data: it merges
 * direct and overhead calculation results into one map keyed by estimate line id. Methods that
 * switch on CostScheduleType accept only direct and overhead schedules and throw for any other
 * type.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class CostEstimateQueryService : ICostEstimateQueryService
    {
        /// <summary>
        /// Every query is scoped through this context, either by wrapping it in RequestBase or by
        /// reading its ProjectId, so results always belong to the caller's current project.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        /// <summary>
        /// After construction the domain-service fields are only read, and each method picks the
        /// one that matches the kind of item it queries.
        /// </summary>
        private readonly IResourcesQueryDomainService _resourcesQueryDomainService;
        private readonly IMatrixCostEstimateTemplatesQueryDomainService _matrixCostEstimateTemplatesQueryDomainService;
        private readonly IDirectCostScheduleQueryDomainService _directCostScheduleQueryDomainService;
        private readonly IOverheadCostScheduleQueryDomainService _overheadCostScheduleQueryDomainService;
        private readonly IQuotationComparisonQueryDomainService _quotationComparisonQueryDomainService;
        private readonly ISubcontractorComparisonQueryDomainService _subcontractorComparisonQueryDomainService;
        
        /// <summary>
        /// Stores the injected services without checking them, so a null dependency surfaces as an
        /// exception only when a method that uses it runs.
        /// </summary>
        public CostEstimateQueryService(ICurrentContext currentContext,
            IResourcesQueryDomainService resourcesQueryDomainService,
            IMatrixCostEstimateTemplatesQueryDomainService matrixCostEstimateTemplatesQueryDomainService,
            IDirectCostScheduleQueryDomainService directCostScheduleQueryDomainService,
            IOverheadCostScheduleQueryDomainService overheadCostScheduleQueryDomainService,
            IQuotationComparisonQueryDomainService quotationComparisonQueryDomainService,
            ISubcontractorComparisonQueryDomainService subcontractorComparisonQueryDomainService,
            IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService)
        {
            _currentContext = currentContext;
            _resourcesQueryDomainService = resourcesQueryDomainService;
            _matrixCostEstimateTemplatesQueryDomainService = matrixCostEstimateTemplatesQueryDomainService;
            _directCostScheduleQueryDomainService = directCostScheduleQueryDomainService;
            _overheadCostScheduleQueryDomainService = overheadCostScheduleQueryDomainService;
            _quotationComparisonQueryDomainService = quotationComparisonQueryDomainService;
            _subcontractorComparisonQueryDomainService = subcontractorComparisonQueryDomainService;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
        }

        /// <summary>
        /// Returns the estimate for one direct schedule item, passing the request and the context
        /// through unchanged.
        /// </summary>
        public GetDirectCostScheduleItemCostEstimateResponse GetDirectCostScheduleItemCostEstimate(GetDirectCostScheduleItemCostEstimateRequest request)
        {
            return _directCostScheduleQueryDomainService.GetCostEstimate( new RequestBase<GetDirectCostScheduleItemCostEstimateRequest>(request, _currentContext) );
        }

        public GetDirectCostScheduleCostEstimatesResponse GetDirectCostScheduleCostEstimates(GetDirectCostScheduleCostEstimatesRequest request)
        {
            // Replaces any ProjectId sent by the client with the current project, so the list is
            // always for that project. The caller's request object is changed in place.
            request.ProjectId = _currentContext.ProjectId;
            return _directCostScheduleQueryDomainService.GetItemCostEstimates( new RequestBase<GetDirectCostScheduleCostEstimatesRequest>(request, _currentContext) );
        }

        public GetOverheadCostScheduleItemCostEstimateResponse GetOverheadCostScheduleItemCostEstimate(GetOverheadCostScheduleItemCostEstimateRequest request)
        {
            // Overhead counterpart of the direct single-item query, with the same wrapping.
            return _overheadCostScheduleQueryDomainService.GetCostEstimate( new RequestBase<GetOverheadCostScheduleItemCostEstimateRequest>(request, _currentContext) );
        }

        public GetOverheadCostScheduleCostEstimatesResponse GetOverheadCostScheduleCostEstimates(GetOverheadCostScheduleCostEstimatesRequest request)
        {
            // The same project override as in the direct schedule list.
            request.ProjectId = _currentContext.ProjectId;
            return _overheadCostScheduleQueryDomainService.GetItemCostEstimates( new RequestBase<GetOverheadCostScheduleCostEstimatesRequest>(request, _currentContext) );
        }

        public GetGroupResourceCostEstimateResponse GetGroupResourceCostEstimate(GetGroupResourceCostEstimateRequest request)
        {
            // Forwards the group resource estimate query together with the current context.
            return _resourcesQueryDomainService.GetGroupResourceCostEstimate( new RequestBase<GetGroupResourceCostEstimateRequest>(request, _currentContext) );
        }

        public GetSubcontractorComparisonCostEstimateResponse GetSubcontractorComparisonCostEstimate(GetSubcontractorComparisonCostEstimateRequest request)
        {
            // The subcontractor comparison service receives the project id and the raw request
            // separately instead of a RequestBase wrapper.
            return _subcontractorComparisonQueryDomainService.GetSubcontractorCostEstimate( _currentContext.ProjectId, request);
        }

        public GetSubcontractorItemCostEstimateResponse GetSubcontractorItemCostEstimate( GetSubcontractorItemCostEstimateRequest request)
        {
            // Like the query above, but for a single subcontractor item.
            return _subcontractorComparisonQueryDomainService.GetSubcontractorItemCostEstimate( _currentContext.ProjectId, request);
        }

        public GetAllCostEstimateLineMatrixItemUsageResponse GetAllCostEstimateMatrixItemUsage(GetAllCostEstimateLineMatrixItemUsageRequest request)
        {
            // Collects direct results first and overhead results second, each loaded for the whole
            // current project with the same false flag. Both sets feed one merged map.
            var costEstimateCalculationResultSets = new List<IDictionary<Guid, ICostEstimateCalculationResult>>();
            costEstimateCalculationResultSets.Add(_directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(_currentContext.ProjectId, false));
            costEstimateCalculationResultSets.Add(_overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(_currentContext.ProjectId, false));

            var matrixItemUsageByCostEstimateLineIdByCostEstimateId = new Dictionary<Guid, Dictionary<MatrixItemIdentifier, decimal>>();
            // Runs through every estimate in both result sets. Each estimate's line results
            // contribute only the lines that carry usage with at least one quantity. For example,
            // an estimate with three lines, one with no MatrixItemUsage and one with empty
            // Quantities, adds one entry.
            costEstimateCalculationResultSets.ForEach(resultSet =>
            {
                foreach (var resultSetEntry in resultSet)
                {
                    // Each kept line becomes an entry keyed by its line Id, with a new dictionary
                    // of its quantities keyed by MatrixItemIdentifier. The estimate id itself is
                    // not part of the key.
                    matrixItemUsageByCostEstimateLineIdByCostEstimateId.AddRange(resultSetEntry.Value.LineResults
                        .Where(lineResult =>
                        {
                            MatrixItemUsage accumulatedUsage = lineResult.MatrixItemUsage;
                            if (accumulatedUsage == null) return false;
                            // A null Quantities makes the ?. expression null, which does not equal
                            // false, so such lines are dropped just like empty ones.
                            return accumulatedUsage.Quantities?.IsNullOrEmpty() == false;
                        })
                        .ToDictionaryWithCapacity(k => k.Id, v => v.MatrixItemUsage.Quantities.ToDictionaryWithCapacity(usageKey => usageKey.Key, usageValue => usageValue.Value)));
                }
            });

            // The returned map spans every qualifying line from both the direct and overhead
            // results of the project, not just one estimate.
            return new GetAllCostEstimateLineMatrixItemUsageResponse
            {
                MatrixItemUsageByCostEstimateLineId = matrixItemUsageByCostEstimateLineIdByCostEstimateId
            };
        }

        public GetDirectCostScheduleItemEstimateLineResultsResponse GetDirectCostScheduleItemEstimateLineResults(GetDirectCostScheduleItemEstimateLineResultsRequest request)
        {
            // Returns per-line totals for a direct schedule item's estimate.
            return _directCostScheduleQueryDomainService.GetDirectCostScheduleItemEstimateLineTotals( new RequestBase<GetDirectCostScheduleItemEstimateLineResultsRequest>(request, _currentContext) );
        }

        public GetOverheadCostScheduleItemEstimateLineResultsResponse GetOverheadCostScheduleItemEstimateLineResults(GetOverheadCostScheduleItemEstimateLineResultsRequest request)
        {
            // Overhead counterpart of the line-totals query above.
            return _overheadCostScheduleQueryDomainService.GetOverheadCostScheduleItemEstimateLineTotals( new RequestBase<GetOverheadCostScheduleItemEstimateLineResultsRequest>(request, _currentContext) );
        }

        public GetGroupResourceEstimateLineResultsResponse GetGroupResourceEstimateLineResults(GetGroupResourceEstimateLineResultsRequest request)
        {
            // Returns per-line totals for a group resource's estimate.
            return _resourcesQueryDomainService.GetGroupResourceEstimateLineTotals( new RequestBase<GetGroupResourceEstimateLineResultsRequest>(request, _currentContext) );
        }

        public GetMatrixTemplateCostEstimateResponse GetMatrixTemplateCostEstimate(GetMatrixTemplateCostEstimateRequest request)
        {
            // Forwards the matrix template estimate query together with the current context.
            return _matrixCostEstimateTemplatesQueryDomainService.GetCostEstimate( new RequestBase<GetMatrixTemplateCostEstimateRequest>(request, _currentContext) );
        }

        public GetQuotationCostEstimateResponse GetQuotationCostEstimate(GetQuotationCostEstimateRequest request)
        {
            // Uses the project id plus the bare request, the same convention as the subcontractor
            // calls.
            return _quotationComparisonQueryDomainService.GetCostEstimate( _currentContext.ProjectId, request);
        }

        public GetQuestionDefinesForGroupResourceResponse GetQuestionDefinesForGroupResource(GetQuestionDefinesForGroupResourceRequest request)
        {
            // Returns the question defines for a group resource through the resources service.
            return _resourcesQueryDomainService.GetQuestionDefines( new RequestBase<GetQuestionDefinesForGroupResourceRequest>(request, _currentContext) );
        }

	    public GetQuestionDefinesForScheduleEstimateResponse GetQuestionDefinesForScheduleEstimate(GetQuestionDefinesForScheduleEstimateRequest request)
        {
            // The wrapped request is built once and passed to whichever schedule service matches
            // the type.
            var baseRequest = new RequestBase<GetQuestionDefinesForScheduleEstimateRequest>(request, _currentContext);
            switch (request.CostScheduleType)
            {
                case CostScheduleType.DirectCostSchedule:
                    return _directCostScheduleQueryDomainService.GetQuestionDefines(baseRequest);
                case CostScheduleType.OverheadCostSchedule:
                    return _overheadCostScheduleQueryDomainService.GetQuestionDefines(baseRequest);
                // Only direct and overhead schedules are supported, and any other CostScheduleType
                // ends in ExpertEstimationException.
                default:
                    throw new ExpertEstimationException("Get Question Defines not supported for this cost schedule type");
            }
        }

        /// <summary>
        /// Takes bare ids instead of a request DTO and reads the project from the current context,
        /// with the same two supported schedule types as the question-define query.
        /// </summary>
        public ManagedDefineListDto GetManagedDefinesForScheduleEstimate(Guid scheduleItemId, CostScheduleType scheduleType)
        {
            switch (scheduleType)
            {
                case CostScheduleType.DirectCostSchedule:
                    return _directCostScheduleQueryDomainService.GetManagedDefines(_currentContext.ProjectId, scheduleItemId);  
                case CostScheduleType.OverheadCostSchedule:
                    return _overheadCostScheduleQueryDomainService.GetManagedDefines(_currentContext.ProjectId, scheduleItemId);
                default:
                    throw new ExpertEstimationException("Get Managed Defines not supported for this cost schedule type");
            }
        }

        public GetManagedDefinesForQuotationCostEstimateResponse GetManagedDefinesForQuotationCostEstimate(GetManagedDefinesForQuotationCostEstimateRequest request)
        {
            // Reuses GetQuotationCostEstimate, so the full quotation estimate for the current
            // project is built and only its ManagedDefines are returned. Only the comparison id
            // and quoter id are copied across.
            var quotationCostEstimate = this.GetQuotationCostEstimate(new GetQuotationCostEstimateRequest
            {
                QuotationComparisonId = request.QuotationComparisonId,
                QuoterId = request.QuoterId
            });

            return new GetManagedDefinesForQuotationCostEstimateResponse()
            {
                ManagedDefines = quotationCostEstimate.CostEstimate.ManagedDefines
            };
        }

        public GetQuotationCostEstimateSummaryResponse GetQuotationCostEstimateSummary(GetQuotationCostEstimateSummaryRequest request)
        {
            // Summary queries for quotations use the RequestBase wrapper, unlike the full
            // quotation estimate query.
            return _quotationComparisonQueryDomainService.GetCostEstimateSummary( new RequestBase<GetQuotationCostEstimateSummaryRequest>(request, _currentContext));
        }

        public GetSubcontractorCostEstimateSummaryResponse GetSubcontractorCostEstimateSummary(GetSubcontractorCostEstimateSummaryRequest request)
        {
            // Returns the subcontractor summary using the project id and bare request convention.
            return _subcontractorComparisonQueryDomainService.GetSubcontractorCostEstimateSummary(_currentContext.ProjectId, request);
        }

        public GetSubcontractorItemCostEstimateSummaryResponse GetSubcontractorItemCostEstimateSummary( GetSubcontractorItemCostEstimateSummaryRequest request)
        {
            // Item-level variant of the subcontractor summary, with the same parameters.
            return _subcontractorComparisonQueryDomainService.GetSubcontractorItemCostEstimateSummary(_currentContext.ProjectId, request);
        }

    }
}
