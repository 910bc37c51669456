/*
 * Recalculates every quotation comparison of a project and stores the results. Calculate loads the
 * comparisons and their result aggregate for writing, sets the old results aside, then walks each
 * comparison and each of its quotes. For each quote, CreateContext bundles resource results,
 * matrix results, global and take-off variables, currencies and the quote's previous total, and a
 * separate quote calculator returns that quote's result. Once all quotes of a comparison are done,
 * RankAndCompareQuotes orders them by total. The project id lives in a field that Calculate sets
 * and the helpers read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparisonCalculator
{
    [Calculates(ScheduledCalculationType.QuotationComparisons)]
    public class QuotationComparisonCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        #region Declarations

        private readonly IQuotationComparisonRepository _quotationComparisonRepository;
        private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IQuotationComparisonQuoteCalculatorDomainService _quotationComparisonQuoteCalculatorDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly ICurrencyQueryDomainService _currencyQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        /// <summary>
        /// Set at the start of Calculate and read by CreateContext and the variable and currency
        /// helpers; calling the public CalculateQuotationComparisons directly uses whatever value
        /// the last Calculate left here.
        /// </summary>
        private Guid _projectId;

        #endregion

        #region Ctor

        public QuotationComparisonCalculatorDomainService(IUnitOfWork unitOfWork,
            IQuotationComparisonRepository quotationComparisonRepository,
            IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository, IGlobalDefineListRepository globalDefineListRepository, ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService, IMatricesCalculationResultsRepository matricesCalculationResultsRepository, IQuotationComparisonQuoteCalculatorDomainService quotationComparisonQuoteCalculatorDomainService, IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository, ICurrencyQueryDomainService currencyQueryDomainService, IProjectMessageManagementDomainService projectMessageManagementDomainService)
            : base(unitOfWork)
        {
            _quotationComparisonRepository = quotationComparisonRepository;
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
            _globalDefineListRepository = globalDefineListRepository;
            _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _quotationComparisonQuoteCalculatorDomainService = quotationComparisonQuoteCalculatorDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _currencyQueryDomainService = currencyQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        #endregion

        /// <summary>
        /// Entry point for one project run. Messages gathered during the run replace the earlier
        /// quotation-comparison messages only when the run finishes; a cancelled run returns before
        /// LastCalculated, the messages and the raised fact are touched.
        /// </summary>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            _projectId = scheduledCalculationContext.ProjectId;
            var messages = new List<ProjectMessage>();
            
            // Both are loaded for write because ranks and percent differences are set on the
            // comparisons' quotes and the results list is rebuilt; resource results below are only
            // read.
            var quotationComparisons = _quotationComparisonRepository.GetForWrite(_projectId, UnitOfWork);
            var quotationResults = _quotationComparisonCalculationResultsRepository.GetForWrite(_projectId, UnitOfWork);

            // The old results are copied to an array before Clear so each quote can still look up
            // its previous total; clearing first would make every previousQuoteTotal null.
            var previousQuotationResults = quotationResults.Results.ToArray();
            quotationResults.Results.Clear();

            var resourceResults = _resourceScheduleCalculationResultsRepository.GetForRead(_projectId);

            bool cancelled = CalculateQuotationComparisons(scheduledCalculationContext, quotationComparisons, quotationResults, previousQuotationResults, new List<IResourceCalculationResultSummary>(resourceResults.ResourceResults), messages);
            if (cancelled) return;
            quotationResults.LastCalculated = DateTimeOffset.Now;

            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(scheduledCalculationContext.ProjectId, ProjectMessageSource.QuotationComparison, messages.ToArray());
            DomainFacts.Raise(new QuotationComparisonQuoteResultsCalculated(_projectId));
        }

        /// <summary>
        /// Returns true when cancellation stopped the run. Any stops at the first comparison
        /// returning true, so later comparisons are skipped while those already done stay in the
        /// results list.
        /// </summary>
        public bool CalculateQuotationComparisons(
            ProjectScheduledCalculationContext scheduledCalculationContext, 
            QuotationComparisons quotationComparisons, 
            QuotationComparisonCalculationResults quotationComparisonsResults,
            IQuotationComparisonCalculationResult[] previousQuotationResults, 
            List<IResourceCalculationResultSummary> resourceCalculationResults,
            List<ProjectMessage> projectMessages
            )
        {
            var quotationResources = quotationComparisons.Resources.ToArray();
            bool couldNotCalculate = quotationComparisons.Comparisons.Any(quotationComparison => CalculateQuotationComparison(scheduledCalculationContext, resourceCalculationResults, quotationComparison, quotationComparisonsResults, previousQuotationResults, quotationResources, projectMessages));
            return couldNotCalculate;
        }


        /// <summary>
        /// Builds one result per comparison with one entry per quote, in the order of the
        /// comparison's quotes, then ranks them; the result is added only if no cancellation was
        /// seen, and true is returned as soon as one is.
        /// </summary>
        public bool CalculateQuotationComparison(
            ProjectScheduledCalculationContext scheduledCalculationContext,
            List<IResourceCalculationResultSummary> resourceCalculationResults,
            QuotationComparison quotationComparison, 
            QuotationComparisonCalculationResults quotationComparisonsResults, 
            IQuotationComparisonCalculationResult[] previousQuotationResults,
            QuotationResource[] quotationResources, 
            List<ProjectMessage> projectMessages
            )
        {
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return true;
            var quotationComparisonId = quotationComparison.Id;

            var quoteResult = new QuotationComparisonCalculationResult(quotationComparisonId);
            //Quote
            var aQuotes = quotationComparison.QuotationComparisonDetails.Quotes.ToArray();
            // Deferred query: it is handed to each quote's context unevaluated and yields the
            // resources whose QuoteComparisonId equals this comparison's id whenever it is
            // enumerated.
            var quoteResources = quotationResources.Where(q => q.QuoteComparisonId == quotationComparisonId);
            foreach (var quote in aQuotes)
            {
                if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return true;
                // First throws if the quote's QuoterId matches no quoter in the comparison's list,
                // which ends the whole run with an exception.
                var quoter = quotationComparison.QuotationComparisonQuoterList.Quoters.First(q => q.Id == quote.QuoterId);
                // The quoter is recognised by its calvetro display name "Original Values"; a renamed
                // quoter is treated as an ordinary quote.
                bool isOriginalValueQuote = (quoter.Name == "Original Values");
                // The previous total comes from the saved comparison result with the same id; it
                // is null when this comparison or this quote had no earlier result.
                var context = CreateContext(resourceCalculationResults, quoteResources, isOriginalValueQuote, quoter, quotationComparison, GetQuoteTotal(quote.Id, previousQuotationResults.FirstOrDefault(i=>i.Id == quotationComparisonId)));

                // The quote calculator receives the shared message list that Calculate later
                // stores as the project's quotation-comparison messages.
                var quoteResults = _quotationComparisonQuoteCalculatorDomainService.Calculate(context, quote, ProjectMessageSource.QuotationComparison, projectMessages);
                quoteResult.QuoteResults.Add(quoteResults);
            }

            // Ranking needs every quote's result already in quoteResult, since it looks up each
            // quote there by id.
            RankAndCompareQuotes(aQuotes, quoteResult);
            quotationComparisonsResults.Results.Add(quoteResult);
            return false;
        }

        private decimal? GetQuoteTotal(Guid quoteId, IQuotationComparisonCalculationResult previousQuotationResult)
        {
            if (previousQuotationResult == null)
                return null;

            var prevQuoteResult = previousQuotationResult.QuoteResults.FirstOrDefault(i => i.Id == quoteId);

            return prevQuoteResult?.QuoteTotal;
        }

        /// <summary>
        /// Each call reads global defines, take-off defines, currencies and matrix results afresh,
        /// so every quote gets its own context built from the same project id.
        /// </summary>
        private QuotationComparisonQuoteCalculationContext CreateContext(List<IResourceCalculationResultSummary> resourceCalculationResults, IEnumerable<QuotationResource> quoteResources, bool isOriginalValuesQuote, IQuoter quoter, QuotationComparison quoteComparison, decimal? previousQuoteTotal)
        {
            var globalVariables = GetGlobalVariables();
            var takeOffDefines = GetTakeOffVariables();
            var projectCurrencies = GetProjectCurrencies();

            var matricesResults = _matricesCalculationResultsRepository.GetForRead(_projectId);
            // ToDictionary throws if two matrix results share a MatrixName; the cast exposes each
            // result through the interface the context expects.
            Dictionary<string, IMatrixCalculationResult> allMatricesResults = matricesResults.Results.ToDictionary(r => r.MatrixName, r => (IMatrixCalculationResult)r);
            var calculationContext = new QuotationComparisonQuoteCalculationContext(resourceCalculationResults, allMatricesResults, quoteResources, isOriginalValuesQuote, quoter.QuoterFactor, quoter.Name, quoteComparison.Id, quoteComparison.Name, previousQuoteTotal, globalVariables, takeOffDefines, projectCurrencies);
            return calculationContext;
        }

        private ProjectCurrencyDto[] GetProjectCurrencies()
        {
            return _currencyQueryDomainService.GetProjectCurrencies(_projectId);
        }

        /// <summary>
        /// Copies the project's take-off defines into a new GlobalVariables set by name, value and
        /// description; unlike GetGlobalVariables, no reference is passed.
        /// </summary>
        private GlobalVariables GetTakeOffVariables()
        {
            var takeOffDefines = _takeOffDefinesQueryDomainService.GetTakeOffDefines(_projectId);

            var takeOffVariables = new GlobalVariables();
            foreach (var takeOffDefine in takeOffDefines.TakeOffDefines)
            {
                takeOffVariables.SetValue(takeOffDefine.Name, takeOffDefine.Value, takeOffDefine.Description);
            }
            return takeOffVariables;
        }


        /// <summary>
        /// Builds a GlobalVariables set from the project's global define list, passing each
        /// define's reference as well as its name, value and description.
        /// </summary>
        private GlobalVariables GetGlobalVariables()
        {
            var globalDefineList = _globalDefineListRepository.GetForRead(_projectId);

            var globalVariables = new GlobalVariables();
            foreach (var globalDefine in globalDefineList.Items)
            {
                globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
            }
            return globalVariables;
        }

        /// <summary>
        /// Ranks the quotes in the <paramref name="results"/> by quote price.
        /// </summary>
        public void RankAndCompareQuotes(
            IQuotationComparisonQuote[] calculatedQuotes,
            IQuotationComparisonCalculationResult results)
        {
            if (results == null) return;
            // Pairs each quote with its total from results and sorts ascending; OrderBy is stable,
            // so equal totals keep their order in calculatedQuotes. First throws if a quote has no
            // result with its id.
            var orderedQuotes = calculatedQuotes
                    .Select(q => new
                    {
                        Total = results.QuoteResults.First(i => i.Id == q.Id).QuoteTotal,
                        Quote = q
                    })
                    .OrderBy(i => i.Total)
                    .ToArray();

            // Requires at least one quote marked SelectedQuote, otherwise First throws; if several
            // are marked, the one with the lowest total becomes the reference.
            var selectedQuote = orderedQuotes.First(q => q.Quote.SelectedQuote);
            for (int i = 0; i < orderedQuotes.Count(); i++)
            {
                var quote = orderedQuotes.ElementAt(i);
                // Ranks start at 1 for the lowest total, e.g. totals 90, 100 and 120 give ranks 1,
                // 2 and 3.
                quote.Quote.SetRank(i + 1);
                if (quote.Quote.SelectedQuote)
                {
                    quote.Quote.SetPercentDifference(0M);
                    continue;
                }
                // The difference is a fraction of the selected total: with selected 100, a quote
                // of 120 gives 0.2 and one of 90 gives -0.1; a zero selected total yields 0
                // instead of dividing by zero.
                var percentDifference = (selectedQuote.Total == 0M) ? 0M : (quote.Total - selectedQuote.Total) / selectedQuote.Total;
                quote.Quote.SetPercentDifference(percentDifference);
            }
        }
    }
}
