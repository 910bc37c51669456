using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Search.Query;


namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
	public partial class SearchQueryService : ISearchQueryService
	{
		/// <summary>
		/// Supplies the project id for every search. It is read at call time and never taken from
		/// the request, so the project searched is the one the current context reports, not one the
		/// caller names.
		/// </summary>
		private readonly ICurrentContext _currentContext;
		
		/// <summary>
		/// Both dependencies are stored without null checks. A null argument only shows up when the
		/// first search method dereferences it and throws NullReferenceException.
		/// </summary>
		public SearchQueryService(ICurrentContext currentContext, ISearchQueryDomainService searchQueryDomainService)
		{
			_currentContext = currentContext;
			_searchQueryDomainService = searchQueryDomainService;
		}
		
		/// <summary>
		/// request.SearchString is passed through untouched, with no trimming and no check for null
		/// or empty, so the domain service decides how a blank search behaves. A null request
		/// throws NullReferenceException while the arguments are evaluated. That happens after
		/// ProjectId is read but before the domain service is called.
		/// </summary>
		public SearchDirectCostCostEstimatesResponse SearchDirectCostCostEstimates(SearchDirectCostCostEstimatesRequest request)
		{
			return new SearchDirectCostCostEstimatesResponse
			{
				Result = _searchQueryDomainService.SearchDirectCostCostEstimates(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// The Result property's type must accept whatever the domain method returns. Changing
		/// either one without the other breaks the build, so domain and response signatures move
		/// together.
		/// </summary>
		public SearchDirectCostCostEstimatesQuestionDefinesResponse SearchDirectCostCostEstimatesQuestionDefines(SearchDirectCostCostEstimatesQuestionDefinesRequest request)
		{
			return new SearchDirectCostCostEstimatesQuestionDefinesResponse
			{
				Result = _searchQueryDomainService.SearchDirectCostCostEstimatesQuestionDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchDirectCostCostEstimatesManagedDefinesResponse SearchDirectCostCostEstimatesManagedDefines(SearchDirectCostCostEstimatesManagedDefinesRequest request)
		{		
			return new SearchDirectCostCostEstimatesManagedDefinesResponse
			{
				Result = _searchQueryDomainService.SearchDirectCostCostEstimatesManagedDefines(_currentContext.ProjectId, request.SearchString)
			};	
		}

		/// <summary>
		/// The overhead cost group (estimates, question defines, managed defines) mirrors the
		/// direct cost group method for method; only the domain call differs.
		/// </summary>
		public SearchOverheadCostCostEstimatesResponse SearchOverheadCostCostEstimates(SearchOverheadCostCostEstimatesRequest request)
		{
			return new SearchOverheadCostCostEstimatesResponse
			{
				Result = _searchQueryDomainService.SearchOverheadCostCostEstimates(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchOverheadCostCostEstimatesQuestionDefinesResponse SearchOverheadCostCostEstimatesQuestionDefines(SearchOverheadCostCostEstimatesQuestionDefinesRequest request)
		{
			return new SearchOverheadCostCostEstimatesQuestionDefinesResponse
			{
				Result = _searchQueryDomainService.SearchOverheadCostCostEstimatesQuestionDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchOverheadCostCostEstimatesManagedDefinesResponse SearchOverheadCostCostEstimatesManagedDefines(SearchOverheadCostCostEstimatesManagedDefinesRequest request)
		{
			return new SearchOverheadCostCostEstimatesManagedDefinesResponse
			{
				Result = _searchQueryDomainService.SearchOverheadCostCostEstimatesManagedDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// The group resource searches follow the same three-way split as direct and overhead cost.
		/// </summary>
		public SearchGroupResourceCostEstimatesResponse SearchGroupResourceCostEstimates(SearchGroupResourceCostEstimatesRequest request)
		{
			return new SearchGroupResourceCostEstimatesResponse
			{
				Result = _searchQueryDomainService.SearchGroupResourceCostEstimates(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchGroupResourceCostEstimatesQuestionDefinesResponse SearchGroupResourceCostEstimatesQuestionDefines(SearchGroupResourceCostEstimatesQuestionDefinesRequest request)
		{
			return new SearchGroupResourceCostEstimatesQuestionDefinesResponse
			{
				Result = _searchQueryDomainService.SearchGroupResourceCostEstimatesQuestionDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchGroupResourceCostEstimatesManagedDefinesResponse SearchGroupResourceCostEstimatesManagedDefines(SearchGroupResourceCostEstimatesManagedDefinesRequest request)
		{
			return new SearchGroupResourceCostEstimatesManagedDefinesResponse
			{
				Result = _searchQueryDomainService.SearchGroupResourceCostEstimatesManagedDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// The public name ends in CostEstimates but the domain call is
		/// SearchTakeOffCalculationSheets. The names do not line up, so follow the domain name when
		/// tracing this path.
		/// </summary>
		public SearchTakeOffCalculationSheetsCostEstimatesResponse SearchTakeOffCalculationSheetsCostEstimates(SearchTakeOffCalculationSheetsCostEstimatesRequest request)
		{
			return new SearchTakeOffCalculationSheetsCostEstimatesResponse
			{
				Result = _searchQueryDomainService.SearchTakeOffCalculationSheets(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchTodoListResponse SearchTodoList(SearchTodoListRequest request)
		{
			return new SearchTodoListResponse
			{
				Result = _searchQueryDomainService.SearchTodoList(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// Quotation comparison searches are split into details, quotes, independent cost estimates
		/// and their managed defines. Each is a separate domain call, so a client wanting all four
		/// makes four requests.
		/// </summary>
		public SearchQuotationComparisonDetailsResponse SearchQuotationComparisonDetails(SearchQuotationComparisonDetailsRequest request)
		{
			return new SearchQuotationComparisonDetailsResponse
			{
				Result = _searchQueryDomainService.SearchQuotationComparisonDetails(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchQuotationComparisonQuotesResponse SearchQuotationComparisonQuotes(SearchQuotationComparisonQuotesRequest request)
		{
			return new SearchQuotationComparisonQuotesResponse
			{
				Result = _searchQueryDomainService.SearchQuotationComparisonQuotes(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchQuotationComparisonIndependentCostEstimatesResponse SearchQuotationComparisonIndependentCostEstimates(SearchQuotationComparisonIndependentCostEstimatesRequest request)
		{
			return new SearchQuotationComparisonIndependentCostEstimatesResponse
			{
				Result = _searchQueryDomainService.SearchQuotationComparisonIndependentCostEstimates(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchQuotationComparisonIndependentCostEstimatesManagedDefinesResponse SearchQuotationComparisonIndependentCostEstimatesManagedDefines(SearchQuotationComparisonIndependentCostEstimatesManagedDefinesRequest request)
		{
			return new SearchQuotationComparisonIndependentCostEstimatesManagedDefinesResponse
			{
				Result = _searchQueryDomainService.SearchQuotationComparisonIndependentCostEstimatesManagedDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// The subcontractor comparison responses are built with an empty argument list before the
		/// initializer. The result is the same as the other methods, which leave out the
		/// parentheses.
		/// </summary>
		public SearchSubcontractorComparisonIndependentCostEstimatesResponse SearchSubcontractorComparisonIndependentCostEstimates(SearchSubcontractorComparisonIndependentCostEstimatesRequest request)
		{
			return new SearchSubcontractorComparisonIndependentCostEstimatesResponse()
			{
				Result = _searchQueryDomainService.SearchSubcontractorComparisonIndependentCostEstimates(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchSubcontractorComparisonIndependentCostEstimatesManagedDefinesResponse SearchSubcontractorComparisonIndependentCostEstimatesManagedDefines(SearchSubcontractorComparisonIndependentCostEstimatesManagedDefinesRequest request)
		{
			return new SearchSubcontractorComparisonIndependentCostEstimatesManagedDefinesResponse()
			{
				Result = _searchQueryDomainService.SearchSubcontractorComparisonIndependentCostEstimatesManagedDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchSubcontractorComparisonItemCostEstimatesResponse SearchSubcontractorComparisonItemCostEstimates(SearchSubcontractorComparisonItemCostEstimatesRequest request)
		{
			return new SearchSubcontractorComparisonItemCostEstimatesResponse()
			{
				Result = _searchQueryDomainService.SearchSubcontractorComparisonItemCostEstimates(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchSubcontractorComparisonItemCostEstimatesManagedDefinesResponse SearchSubcontractorComparisonItemCostEstimatesManagedDefines(SearchSubcontractorComparisonItemCostEstimatesManagedDefinesRequest request)
		{
			return new SearchSubcontractorComparisonItemCostEstimatesManagedDefinesResponse()
			{
				Result = _searchQueryDomainService.SearchSubcontractorComparisonItemCostEstimatesManagedDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// The matrix cost estimate template searches cover the template's cost estimates and their
		/// managed defines, each scoped to the current project.
		/// </summary>
		public SearchMatrixCostEstimateTemplateCostEstimatesResponse SearchMatrixCostEstimateTemplateCostEstimates(SearchMatrixCostEstimateTemplateCostEstimatesRequest request)
		{
			return new SearchMatrixCostEstimateTemplateCostEstimatesResponse
			{
				Result = _searchQueryDomainService.SearchMatrixCostEstimateTemplateCostEstimates(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchMatrixCostEstimateTemplateCostEstimatesManagedDefinesResponse SearchMatrixCostEstimateTemplateCostEstimatesManagedDefines(SearchMatrixCostEstimateTemplateCostEstimatesManagedDefinesRequest request)
		{
			return new SearchMatrixCostEstimateTemplateCostEstimatesManagedDefinesResponse
			{
				Result = _searchQueryDomainService.SearchMatrixCostEstimateTemplateCostEstimatesManagedDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// There is one search over template calculation sheets and one over the sheet managed
		/// defines; both pass the search string unchanged.
		/// </summary>
		public SearchResourceCalculationTemplateCalculationSheetsResponse SearchResourceCalculationTemplateCalculationSheets(SearchResourceCalculationTemplateCalculationSheetsRequest request)
		{
			return new SearchResourceCalculationTemplateCalculationSheetsResponse
			{
				Result = _searchQueryDomainService.SearchResourceCalculationTemplateCalculationSheets(_currentContext.ProjectId, request.SearchString)
			};
		}
		
		public SearchResourceCalculationSheetManagedDefinesResponse SearchResourceCalculationSheetManagedDefines(SearchResourceCalculationSheetManagedDefinesRequest request)
		{
			return new SearchResourceCalculationSheetManagedDefinesResponse
			{
				Result = _searchQueryDomainService.SearchResourceCalculationSheetManagedDefines(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// Spread nominations and spread groups are searched with separate domain calls.
		/// </summary>
		public SearchSpreadNominationsResponse SearchSpreadNominations(SearchSpreadNominationsRequest request)
		{
			return new SearchSpreadNominationsResponse
			{
				Result = _searchQueryDomainService.SearchSpreadNominations(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchSpreadGroupsResponse SearchSpreadGroups(SearchSpreadGroupsRequest request)
		{
			return new SearchSpreadGroupsResponse
			{
				Result = _searchQueryDomainService.SearchSpreadGroups(_currentContext.ProjectId, request.SearchString)
			};
		}

		/// <summary>
		/// The project summary searches are split into pre-margin adjustments, risks and
		/// opportunities, and post-margin adjustments, each a separate domain call with the same
		/// two arguments.
		/// </summary>
		public SearchProjectSummaryPremarginAdjustmentsResponse SearchProjectSummaryPremarginAdjustments(SearchProjectSummaryPremarginAdjustmentsRequest request)
		{
			return new SearchProjectSummaryPremarginAdjustmentsResponse
			{
				Result = _searchQueryDomainService.SearchProjectSummaryPremarginAdjustments(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchProjectSummaryRiskAndOpportunitiesResponse SearchProjectSummaryRiskAndOpportunities(SearchProjectSummaryRiskAndOpportunitiesRequest request)
		{
			return new SearchProjectSummaryRiskAndOpportunitiesResponse
			{
				Result = _searchQueryDomainService.SearchProjectSummaryRiskAndOpportunities(_currentContext.ProjectId, request.SearchString)
			};
		}

		public SearchProjectSummaryPostmarginAdjustmentsResponse SearchProjectSummaryPostmarginAdjustments(SearchProjectSummaryPostmarginAdjustmentsRequest request)
		{
			return new SearchProjectSummaryPostmarginAdjustmentsResponse
			{
				Result = _searchQueryDomainService.SearchProjectSummaryPostmarginAdjustments(_currentContext.ProjectId, request.SearchString)
			};
		}
	}
}
