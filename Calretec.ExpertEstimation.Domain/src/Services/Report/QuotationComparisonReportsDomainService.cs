/*
 * Builds the report DTOs for a project's quotation comparisons: a summary list, a per-comparison
 * quoter breakdown, per-quoter quote line details with derived quantities and rates, and an
 * independent cost estimate report with resource usage. Each public method takes the project id
 * from the request context or a parameter, loads the project messages and tender number, then
 * queries comparisons and fills nested DTOs through private builders. The quote-details path
 * matches every quote line to a comparison resource and a schedule resource, and it throws when
 * either match fails. The independent cost estimate path loads the resource schedule and its
 * calculation results once. It then shares one ResourceUsageCalculator and one resource DTO lookup
 * across every comparison and quoter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;
using Calretec.ExpertEstimation.WebServices.Resource;
using ResourceDto = Calretec.ExpertEstimation.WebServices.Resource.ResourceDto;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimateCalculationResults;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    /// <summary>
    /// Read-only report assembly; apart from the injected services and the rate source calculator
    /// built in the constructor, no state is kept between calls.
    /// </summary>
    public class QuotationComparisonReportsDomainService : DomainService, IQuotationComparisonReportsDomainService
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        /// <summary>
        /// Returns comparison DTOs. It is used for the top-level lists and again for single
        /// comparisons by id in the detail builders, so one report can query it many times.
        /// </summary>
        private readonly IQuotationComparisonQueryDomainService _quotationComparisonQueryDomainService;
        /// <summary>
        /// Gives comparison entities for read. These supply the quoter lists and the independent
        /// cost estimates that the DTO queries do not carry in the form used here.
        /// </summary>
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly IQuotationComparisonCalculationResultControllerService _quotationComparisonCalculationResultControllerService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly IResourceReportDtoDomainService _resourceReportDtoDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly ICostEstimateLineReportDtoDomainService _costEstimateLineReportDtoDomainService;
        /// <summary>
        /// Used only by GetComparisonQuoters to work out display names for calculated rate sources.
        /// The static IsCalculatedRateSourceId check is used separately.
        /// </summary>
        private readonly RateSourceCalculator _rateSourceCalculator;

        public QuotationComparisonReportsDomainService(
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IQuotationComparisonQueryDomainService quotationComparisonQueryDomainService,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IResourceScheduleRepository resourceScheduleRepository,
            IProjectRepository projectRepository, IResourceDtoDomainService resourceDtoDomainService,
            IResourceReportDtoDomainService resourceReportDtoDomainService,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            ICostEstimateLineReportDtoDomainService costEstimateLineReportDtoDomainService,
            IQuotationComparisonCalculationResultControllerService quotationComparisonCalculationResultControllerService)
        {
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _quotationComparisonQueryDomainService = quotationComparisonQueryDomainService;
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _projectRepository = projectRepository;
            _resourceDtoDomainService = resourceDtoDomainService;
            _resourceReportDtoDomainService = resourceReportDtoDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _costEstimateLineReportDtoDomainService = costEstimateLineReportDtoDomainService;
            _quotationComparisonCalculationResultControllerService = quotationComparisonCalculationResultControllerService;
            // The calculator is built here with fixed options rather than injected, so each
            // service instance has its own with identical settings.
            _rateSourceCalculator = new RateSourceCalculator(new RateSourceCalculatorOptions("Original Values", "Quoter"));
        }

        /// <summary>
        /// One summary row per comparison, in the order the query service returns them. Messages
        /// and tender number are added at report level.
        /// </summary>
        public GetQuotationComparisonsReportResponse GetQuotationComparisonsReport(RequestBase<GetQuotationComparisonsReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var messagesForReport = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            QuotationComparisonDto[] quotationComparisons = _quotationComparisonQueryDomainService.GetAllQuotationComparisons(projectId);

            var reportDto = new QuotationComparisonsReportDto(messagesForReport, GetProjectTenderNumber(projectId))
                                {
                                    Comparisons = quotationComparisons.Select(CreateComparisonItemReportDto).ToList()
                                };
            return new GetQuotationComparisonsReportResponse {ReportDto = reportDto};
        }

        /// <summary>
        /// Loads the project for read each time it is called. Each public report method calls it
        /// once.
        /// </summary>
        private string GetProjectTenderNumber(Guid projectId)
        {
            var project = _projectRepository.GetForRead(projectId, false);
            return project.TenderNumber;
        }

        /// <summary>
        /// ResourceCount falls back to zero when the NullOrNone check holds on the quotation
        /// resource list, so Count is read only otherwise.
        /// </summary>
        private QuotationComparisonsItemReportDto CreateComparisonItemReportDto(QuotationComparisonDto comparisonDto) =>
            new QuotationComparisonsItemReportDto
                {
                    Name = comparisonDto.Name,
                    Description = comparisonDto.Description,
                    QuotationStatus = comparisonDto.Status,
                    SelectedQuoterName = comparisonDto.SelectedQuoterName,
                    SelectedQuoterStatus = comparisonDto.SelectedQuoterStatus,
                    SelectedQuoterTotal = comparisonDto.SelectedQuoteTotal,
                    PercentDifference = comparisonDto.PercentDifference,
                    ResourceCount = comparisonDto.QuotationResources.NullOrNone()
                        ? 0
                        : comparisonDto.QuotationResources.Count
                };

        /// <summary>
        /// Loads all comparisons once, only to map ids to names. The full quoter data for each
        /// comparison is fetched again by id in GetQuotationComparison.
        /// </summary>
        public GetQuotationComparisonDetailsReportResponse GetQuotationComparisonDetailsReport(RequestBase<GetQuotationComparisonDetailsReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var messagesForReport = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            // These keys also act as the list of comparisons to report when the request names no
            // single comparison.
            var comparisonNamesById = _quotationComparisonQueryDomainService.GetAllQuotationComparisons(projectId)
                                                                            .ToDictionaryWithCapacity(
                                                                                 k => k.Id,
                                                                                 v => v.Name);
            // When QuotationComparisonId is set, Comparisons holds only that one, but
            // ComparisonNamesById still lists every comparison in the project.
            var reportDto = new QuotationComparisonsDetailsReportDto(
                    messagesForReport,
                    GetProjectTenderNumber(projectId))
                                {
                                    ComparisonNamesById = comparisonNamesById,
                                    Comparisons = GetQuotationComparisons(projectId, request.Request.QuotationComparisonId,
                                                                          comparisonNamesById.Keys).ToList()
                                };

            return new GetQuotationComparisonDetailsReportResponse {ReportDto = reportDto};
        }

        /// <summary>
        /// Uses the project's resource schedule items as the resource lookup for every quote line.
        /// SelectedQuoterIds narrows the detailed quoters, while the available quoter list always
        /// covers all quoters of all comparisons.
        /// </summary>
        public GetQuotationComparisonQuoteDetailsReportResponse GetQuotationComparisonQuoteDetailsReport(RequestBase<GetQuotationComparisonQuoteDetailsReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;

            var reportDto = new QuotationComparisonsQuoteDetailsReportDto(
                    _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages,
                    GetProjectTenderNumber(projectId),
                    GetProjectComparisons(projectId, request.Request.SelectedComparisonId, _resourceScheduleRepository.GetForRead(request.CurrentContext.ProjectId, false).ItemsById, request.Request.SelectedQuoterIds),
                    GetAvailableQuoters(projectId));

            return new GetQuotationComparisonQuoteDetailsReportResponse {ReportDto = reportDto};
        }

        /// <summary>
        /// Flattens every comparison's quoters into summaries that carry both the quoter and the
        /// comparison id and name. For example, two comparisons with 3 and 2 quoters give 5
        /// entries, in comparison order and then quoter order.
        /// </summary>
        private List<QuoterSummaryDto> GetAvailableQuoters(Guid projectId)
        {
            return _quotationComparisonControllerService
                   .GetForRead(projectId, false)
                   .SelectMany(quotationComparison => quotationComparison.QuoterList.Quoters
                                                                         .Select(quoter => new QuoterSummaryDto(quoter.Id, quotationComparison.Id, quoter.Name,
                                                                                                                quotationComparison.Name)))
                   .ToList();
        }

        /// <summary>
        /// Unlike the other public methods, the project id arrives as a parameter rather than from
        /// a request context. The schedule and calculation results are read once here and passed
        /// down to every comparison and quoter.
        /// </summary>
        public GetQuotationComparisonIndependentCostEstimateReportResponse GetQuotationComparisonIndependentCostEstimateReport(Guid projectId, GetQuotationComparisonIndependentCostEstimateReportRequest request)
        {
            var messagesForReport = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;

            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId, false);

            // Cast throws an InvalidCastException if any schedule item is not an IResource. The
            // dictionary is keyed by each resource's Id.
            var resourcesById = resourceSchedule.ItemsById.Values
                                                .Cast<IResource>()
                                                .ToDictionaryWithCapacity(item => item.Id);

            // OfType drops any result that is not an IBaseResourceCalculationResult instead of
            // throwing. One calculator built from these results is shared by the resource report
            // DTOs and by all cost estimate line mapping below.
            var calculationResultItems = resourceScheduleCalculationResults.ItemsById.Values.OfType<IBaseResourceCalculationResult>().ToArray();
            var resourceUsageCalculator = new ResourceUsageCalculator(calculationResultItems);

            // The resource section covers the whole project schedule, whatever comparison is
            // selected.
            var resourceReportDtos = _resourceReportDtoDomainService.CreateDtos(
                projectId,
                resourceSchedule.ItemsById.Values,
                resourceScheduleCalculationResults.ItemsById.Values,
                resourceUsageCalculator,
                request.FormattingSettings).ToArray();

            var tenderNumber = GetProjectTenderNumber(projectId);

            // A selected comparison id narrows the report to that comparison. A null or empty id
            // reports all of them, and an id that matches nothing throws.
            var comparisons = GetIndependentCostEstimateComparisons(
                projectId,
                request.SelectedComparisonId,
                resourcesById,
                resourceUsageCalculator,
                request.FormattingSettings
            );

            // Lists every quoter of every comparison, not only those of the selected comparison.
            var availableQuoters = GetAvailableQuoters(projectId).ToArray();
            var reportDto = new QuotationComparisonsIndependentCostEstimateReportDto(messagesForReport, tenderNumber, comparisons, availableQuoters, resourceReportDtos);
            return new GetQuotationComparisonIndependentCostEstimateReportResponse {ReportDto = reportDto};
        }

        /// <summary>
        /// Wraps the per-quoter independent cost estimate data with the comparison's name and
        /// description.
        /// </summary>
        private QuotationComparisonIndependentCostEstimateItemReportDto BuildQuotationComparisonIndependentCostEstimateReportDto(
            Guid projectId,
            IDictionary<Guid, IResource> resourcesById,
            QuotationComparisonDto comparison,
            ResourceUsageCalculator resourceUsageCalculator,
            Dictionary<Guid, ResourceDto> allResourceDtos,
            FormattingDto formattingSettings)
        {
            // The comparison is looked up again by id inside the callee, from the controller
            // service rather than from the DTO passed in here.
            var quotersForIndependentCostEstimate = GetDetailQuotersForIndependentCostEstimate(projectId, comparison.Id, resourcesById, resourceUsageCalculator, formattingSettings, allResourceDtos);

            return new QuotationComparisonIndependentCostEstimateItemReportDto(comparison.Name, comparison.Description,
                quotersForIndependentCostEstimate);
        }

        /// <summary>
        /// Reloads all comparison entities and their calculation results on each call, which is
        /// once per reported comparison. It then builds one DTO per quoter in quoter list order.
        /// </summary>
        private IndependentCostEstimateQuoterDto[] GetDetailQuotersForIndependentCostEstimate(
            Guid projectId,
            Guid comparisonId,
            IDictionary<Guid, IResource> resourcesById,
            ResourceUsageCalculator resourceUsageCalculator,
            FormattingDto formattingSettings, Dictionary<Guid, ResourceDto> allResourceDtos)
        {
            var comparisons = _quotationComparisonControllerService.GetForRead(projectId, false);

            var comparisonResults = _quotationComparisonCalculationResultControllerService.GetForRead(projectId, false);

            // The comparison is picked by id from the full project set. Its calculation result is
            // then picked by the comparison's own id.
            var comparison = comparisons.TryGetQuotationComparison(comparisonId);

            var comparisonResult = comparisonResults.TryGetQuotationComparisonCalculationResult(comparison.Id);

            var quoters = comparison.QuoterList.Quoters.ToArray();

            var quoterDtos = new List<IndependentCostEstimateQuoterDto>(quoters.Length);

            foreach (var quoter in quoters)
            {
                // The quoter's calculated result is looked up by quoter id; the quoter and
                // comparison names are also passed in.
                var quoterResult = comparisonResult.Results.TryGetQuoterResult(quoter.Id, quoter.Name, comparison.Name);

                // The stored estimate and its calculation result are turned into entities so the
                // line mapper can work with the entity lines and results.
                var independentCostEstimate = quoter.IndependentCostEstimate.ToEntity();
                var calculationResult = quoterResult.IndependentCostEstimateCalculationResult.ToEntity();

                // Cost estimate lines are mapped with the shared usage calculator and resource
                // dictionary, so every quoter's lines are priced against the same project-wide
                // data.
                var dtos = _costEstimateLineReportDtoDomainService.MapCostEstimateLines(
                    projectId,
                    independentCostEstimate.Lines,
                    calculationResult,
                    resourceUsageCalculator,
                    resourcesById,
                    formattingSettings);

                // Builds the per-resource rollup of this quoter's estimate lines from the
                // project-wide resource DTO lookup.
                var resourcesList = BuildResourceList(independentCostEstimate.Lines, allResourceDtos);

                // Total, rank, quote total, percentage difference and status come from the
                // calculation result. Notes, selected flag and mode come from the quoter and its
                // estimate.
                var dto = new IndependentCostEstimateQuoterDto(quoter.Id,
                    quoter.Name,
                    quoterResult.Rank,
                    quoter.Notes,
                    quoter.SelectedQuote,
                    quoterResult.CalculatedTotal,
                    quoterResult.IndependentCostEstimateCalculationResult?.Total ?? decimal.Zero,
                    quoterResult.QuoteTotal,
                    quoterResult.PercentageDifference,
                    quoterResult.Status,
                    independentCostEstimate.Mode,
                    dtos,
                    (quoterResult.IndependentCostEstimateCalculationResult?.ResourceUsage).ToDto(),
                    resourcesList);

                quoterDtos.Add(dto);
            }

            return quoterDtos.ToArray();
        }

        /// <summary>
        /// Sums quantity and amount per resource across all lines. Each group resource is expanded
        /// into itself and all its descendants, and each of those gets the line's full entered
        /// quantity priced at its own base rate. Example: a line of 10 on group G (rate 5) with
        /// children A (rate 2) and B (no rate) adds G 10/50, A 10/20 and B 10/0. A later line of 4
        /// on A brings A to 14/28.
        /// </summary>
        private List<QuotationComparisonQuoterResourceReportDto> BuildResourceList(IEnumerable<ICostEstimateLine> lines, Dictionary<Guid, ResourceDto> resourceLookup)
        {
            var resourcesDict = new Dictionary<Guid, QuotationComparisonQuoterResourceReportDto>();
            foreach (var line in lines)
            {
                // Lines with no resource, or whose resource is not in the lookup, add nothing to
                // the list.
                if (!line.ResourceId.HasValue || !resourceLookup.TryGetValue(line.ResourceId.Value, out var resDto))
                {
                    continue;
                }

                foreach (var r in FlattenResources(resDto, resourceLookup))
                {
                    // A missing entered quantity or base rate counts as zero, so the line still
                    // adds to Quantity when only the rate is missing.
                    decimal qty = line.EnteredQuantity ?? 0;
                    decimal rate = r.BaseRate ?? 0;
                    decimal amt = qty * rate;

                    // The first time a resource id appears, an entry is created with zero totals.
                    // Rate is set from that resource's base rate and is not changed afterwards.
                    if (!resourcesDict.TryGetValue(r.Id, out var dtoRes))
                    {
                        dtoRes = new QuotationComparisonQuoterResourceReportDto()
                                     {
                                         Name = r.Name,
                                         ResourceType = r.ResourceType.ToString(),
                                         Unit = r.Unit,
                                         Rate = rate,
                                         Quantity = 0m,
                                         Total = 0m
                                     };
                        resourcesDict[r.Id] = dtoRes;
                    }

                    // Totals grow once for every appearance of the resource, whether it comes
                    // directly or through a group. A resource reached through two lines or two
                    // groups therefore adds its quantity twice.
                    dtoRes.Quantity += qty;
                    dtoRes.Total += amt;
                }
            }

            return resourcesDict.Values.ToList();
        }

        /// <summary>
        /// Depth-first walk that yields the root first and then each child's subtree in
        /// ChildResourceIds order. Only group resources with a non-null child id list are expanded,
        /// and child ids missing from the lookup are skipped together with their subtrees.
        /// </summary>
        private static IEnumerable<ResourceDto> FlattenResources(ResourceDto root, Dictionary<Guid, ResourceDto> resourceLookup)
        {
            yield return root;

            if (root.IsGroupResource && root.ChildResourceIds != null)
            {
                foreach (var childId in root.ChildResourceIds)
                {
                    if (!resourceLookup.TryGetValue(childId, out var childDto))
                    {
                        continue;
                    }

                    foreach (var child in FlattenResources(childDto, resourceLookup))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// Treats a null or Guid.Empty selection as all comparisons. A non-empty id that matches no
        /// comparison throws QuotationComparisonNotFoundException.
        /// </summary>
        private QuotationComparisonIndependentCostEstimateItemReportDto[] GetIndependentCostEstimateComparisons(
            Guid projectId,
            Guid? selectedComparisonId,
            IDictionary<Guid, IResource> resourcesById,
            ResourceUsageCalculator resourceUsageCalculator,
            FormattingDto formattingSettings)
        {
            var quotationComparisons = _quotationComparisonQueryDomainService.GetAllQuotationComparisons(projectId);

            // Resource DTOs with results are built once for every resource and shared by all
            // comparisons, so BuildResourceList can resolve any group's children whatever
            // comparison refers to them.
            Dictionary<Guid, ResourceDto> allResourceDtos = _resourceDtoDomainService.ToDtosWithResults(resourcesById.Values.ToList(), projectId, false)
                                                                                    .ToDictionaryWithCapacity(r => r.Id);

            if (selectedComparisonId.HasValue && selectedComparisonId != Guid.Empty)
            {
                var selectedComparison = quotationComparisons.FirstOrDefault(c => c.Id == selectedComparisonId.Value);
                if (selectedComparison == null)
                {
                    throw new QuotationComparisonNotFoundException(selectedComparisonId.Value);
                }

                var singleComparisonDto = BuildQuotationComparisonIndependentCostEstimateReportDto(
                    projectId,
                    resourcesById,
                    selectedComparison,
                    resourceUsageCalculator,
                    allResourceDtos,
                    formattingSettings
                );

                return new[] {singleComparisonDto};
            }

            // Otherwise every comparison gets an entry, in the order the query service returns
            // them.
            return quotationComparisons
                   .Select(comparison => BuildQuotationComparisonIndependentCostEstimateReportDto(
                        projectId,
                        resourcesById,
                        comparison,
                        resourceUsageCalculator,
                        allResourceDtos,
                        formattingSettings
                    ))
                   .ToArray();
        }

        /// <summary>
        /// Same selection rule as the independent cost estimate path: null or Guid.Empty means all
        /// comparisons, and an unknown non-empty id throws. SelectedQuoterIds is passed on
        /// unchanged to every comparison.
        /// </summary>
        private List<QuotationComparisonQuoteDetailsReportDto> GetProjectComparisons(Guid projectId,
                                                                                     Guid? selectedComparisonId,
                                                                                     IDictionary<Guid, IUpdatableResource> resourcesById, List<Guid> selectedQuoterIds = null)
        {
            var detailedQuotationComparisons = new List<QuotationComparisonQuoteDetailsReportDto>();
            QuotationComparisonDto[] quotationComparisons = _quotationComparisonQueryDomainService.GetAllQuotationComparisons(projectId);

            if (selectedComparisonId.HasValue && selectedComparisonId != Guid.Empty)
            {
                var selectedComparison = quotationComparisons.FirstOrDefault(c => c.Id == selectedComparisonId.Value);
                if (selectedComparison == null)
                {
                    throw new QuotationComparisonNotFoundException(selectedComparisonId.Value);
                }

                detailedQuotationComparisons.Add(BuildQuotationComparisonQuoteDetailsReportDto(projectId, resourcesById, selectedQuoterIds, selectedComparison));
            }
            else
            {
                foreach (var quotationComparison in quotationComparisons)
                {
                    detailedQuotationComparisons.Add(BuildQuotationComparisonQuoteDetailsReportDto(projectId, resourcesById, selectedQuoterIds, quotationComparison));
                }
            }

            return detailedQuotationComparisons;
        }

        /// <summary>
        /// Indexes the comparison's quotation resources by id so each quote line can be matched to
        /// its resource in GetQuotersResources.
        /// </summary>
        private QuotationComparisonQuoteDetailsReportDto BuildQuotationComparisonQuoteDetailsReportDto(
            Guid projectId,
            IDictionary<Guid, IUpdatableResource> resourcesById,
            List<Guid> selectedQuoterIds,
            QuotationComparisonDto quotationComparison)
        {
            Dictionary<Guid, QuotationComparisonResourceDto> quotationComparisonResourceDtos = quotationComparison.QuotationResources
                                                                                                                  .ToDictionaryWithCapacity(resource => resource.Id,
                                                                                                                                            resource => resource);

            return new QuotationComparisonQuoteDetailsReportDto(quotationComparison.Id,
                                                                quotationComparison.Name,
                                                                quotationComparison.Description,
                                                                GetComparisonQuoters(projectId, quotationComparison.Id,
                                                                                     quotationComparisonResourceDtos,
                                                                                     resourcesById, selectedQuoterIds));
        }

        /// <summary>
        /// Re-fetches the comparison by id to get its quoter list. A null or empty selection keeps
        /// every quoter; otherwise only quoters whose ids are listed are kept. The result keeps
        /// quoter list order.
        /// </summary>
        private List<QuotationComparisonQuoterDetailsReportDto> GetComparisonQuoters(Guid projectId, Guid comparisonId,
            Dictionary<Guid, QuotationComparisonResourceDto> quotationComparisonResourceDtos, IDictionary<Guid, IUpdatableResource> resourcesById, List<Guid> selectedQuoterIds = null)
        {
            var quotationComparisonQuoterReportDtos = new List<QuotationComparisonQuoterDetailsReportDto>();
            var quotationComparisonDto = _quotationComparisonQueryDomainService.GetQuotationComparison(projectId, comparisonId);

            // Built from all quoters, not only the selected ones, because a line's rate can come
            // from another quoter in the same comparison.
            var quoterNamesById = quotationComparisonDto.QuoterList.Quoters.ToDictionaryWithCapacity(quoter => quoter.Id, quoter => quoter.Name);

            // Calculated rate sources are worked out once per comparison over the full quoter
            // list, and then shared by every selected quoter's lines.
            RateSourceCalculationModel calculatedRateSources = _rateSourceCalculator.GetCalculatedRateSources(quotationComparisonDto.QuoterList.Quoters, Guid.Empty);
            foreach (QuoterDto quoterDto in quotationComparisonDto.QuoterList.Quoters.Where(quoter => selectedQuoterIds.IsNullOrEmpty() || selectedQuoterIds.Contains(quoter.Id)))
            {
                var quoter = new QuotationComparisonQuoterDetailsReportDto(
                    quoterDto.Id,
                    quoterDto.Name,
                    quoterDto.Notes,
                    quoterDto.Rank,
                    GetQuotersResources(quoterDto, quoterNamesById, quotationComparisonResourceDtos, resourcesById, calculatedRateSources)
                );

                quotationComparisonQuoterReportDtos.Add(quoter);
            }

            return quotationComparisonQuoterReportDtos;
        }

        /// <summary>
        /// Makes one detail row per quote line. Example: quoted quantity 100 with quoter factor 1.2
        /// gives quantity 120. A calculated rate of 5 gives a total of 600, and an independent cost
        /// estimate value of 60 raises it to 660. The resulting quoter's rate is 660 / 120 = 5.5.
        /// </summary>
        private List<QuotationComparisonResourceDetailsReportDto>
            GetQuotersResources(
                QuoterDto quoter,
                IDictionary<Guid, string> quoterNamesById,
                Dictionary<Guid, QuotationComparisonResourceDto> quotationComparisonResourceDtos,
                IDictionary<Guid, IUpdatableResource> resourcesById,
                RateSourceCalculationModel calculatedRateSources)
        {
            var quotationComparisonResourceDetailsReportDtos = new List<QuotationComparisonResourceDetailsReportDto>();

            foreach (var lineItem in quoter.QuoteLines)
            {
                // Every quote line must point at a resource of this comparison; otherwise the
                // whole report fails.
                if (!quotationComparisonResourceDtos.TryGetValue(lineItem.QuotationResourceId, out var quoteResourceDto))
                {
                    throw new QuotationComparisonQuoteResourceNotFoundException(lineItem.QuotationResourceId);
                }

                // The comparison resource must also exist in the project's resource schedule, or
                // the report fails.
                if (!resourcesById.TryGetValue(quoteResourceDto.ResourceId, out var resource))
                {
                    throw new ResourceNotFoundException(quoteResourceDto.ResourceId);
                }

                var quote = lineItem.CalculatedRate;
                // Lifted decimal? multiplication: if either the quoted quantity or the factor is
                // null, quantity is null. Total then becomes zero and the row shows a quantity of
                // zero.
                decimal? quantity = quoteResourceDto.QuotedQuantity * quoter.QuoterFactor;
                var total = (quantity ?? decimal.Zero) * quote;
                var totalWithIndependentCostEstimate = total + lineItem.IndependentCostEstimateValue;
                // The rate source is named after the quoter whose id the line carries, or left
                // empty when that id is not one of the comparison's quoters.
                var rateSource = quoterNamesById.TryGetValue(lineItem.QuoterId, out var rateSourceName)
                                     ? rateSourceName
                                     : string.Empty;

                // Calculated rate source ids take precedence over the quoter name. Their display
                // name is looked up by quotation resource id and source id.
                if (RateSourceCalculator.IsCalculatedRateSourceId(lineItem.QuoterId))
                {
                    rateSource = calculatedRateSources.GetForItemAndTypeId(quoteResourceDto.Id, lineItem.QuoterId).DisplayName;
                }

                // The guard avoids dividing by zero: a null or zero quantity gives an effective
                // rate of zero, even when an independent cost estimate value is present.
                var quotersRate = quantity.IsNullOrZero()
                                      ? decimal.Zero
                                      : totalWithIndependentCostEstimate / quantity.Value;

                // Both the line's stored QuotersRate and the derived quotersRate are passed. The
                // derived value spreads the independent cost estimate value over the quantity.
                QuotationComparisonResourceDetailsReportDto quotationResource = new QuotationComparisonResourceDetailsReportDto(
                    resource.Name,
                    resource.Description,
                    resource.Unit,
                    quantity ?? decimal.Zero,
                    lineItem.QuotersRate,
                    lineItem.CurrencyCode,
                    rateSource,
                    quote,
                    total,
                    lineItem.PercentageAllocated,
                    lineItem.IndependentCostEstimateValue,
                    totalWithIndependentCostEstimate,
                    quotersRate
                );

                quotationComparisonResourceDetailsReportDtos.Add(quotationResource);
            }

            return quotationComparisonResourceDetailsReportDtos;
        }

        /// <summary>
        /// Unlike the other selection paths, any supplied id, Guid.Empty included, is treated as
        /// one specific comparison. Without an id, one entry is built per given id in the order
        /// supplied.
        /// </summary>
        private IEnumerable<QuotationComparisonDetailsReportDto> GetQuotationComparisons(Guid projectId, Guid? quotationComparisonId, IEnumerable<Guid> comparisonIds)
        {
            if (quotationComparisonId.HasValue)
            {
                return new[] {GetQuotationComparison(projectId, quotationComparisonId.Value)};
            }

            return comparisonIds.Select(id => GetQuotationComparison(projectId, id))
                                .ToArray();
        }

        /// <summary>
        /// Fetches the comparison by id and maps each quoter in quoter list order.
        /// </summary>
        private QuotationComparisonDetailsReportDto GetQuotationComparison(Guid projectId, Guid quotationComparisonId)
        {
            var quotationComparisonDto = _quotationComparisonQueryDomainService.GetQuotationComparison(projectId, quotationComparisonId);

            var quotationComparison = new QuotationComparisonDetailsReportDto()
                                          {
                                              ComparisonName = quotationComparisonDto.Name,
                                              ComparisonDescription = quotationComparisonDto.Description,
                                              Quoters = quotationComparisonDto.QuoterList.Quoters.Select(CreateQuotationComparisonQuoterDto)
                                                                              .ToList()
                                          };

            return quotationComparison;
        }

        /// <summary>
        /// Copies quoter fields unchanged. The independent cost estimate total is the quoter's
        /// stored IndependentCostEstimateValue, not a recalculated figure.
        /// </summary>
        private QuotationComparisonDetailQuoterReportDto CreateQuotationComparisonQuoterDto(QuoterDto quoter)
        {
            var quoterDto = new QuotationComparisonDetailQuoterReportDto()
                                {
                                    Status = quoter.Status,
                                    IsSelected = quoter.SelectedQuote,
                                    QuoteTotal = quoter.QuoteTotal,
                                    CalculatedTotal = quoter.CalculatedTotal,
                                    IndependentCostEstimateTotal = quoter.IndependentCostEstimateValue,
                                    PercentDifference = quoter.PercentDifference,
                                    Notes = quoter.Notes,
                                    QuoterName = quoter.Name,
                                    Rank = quoter.Rank
                                };

            return quoterDto;
        }
    }
}
