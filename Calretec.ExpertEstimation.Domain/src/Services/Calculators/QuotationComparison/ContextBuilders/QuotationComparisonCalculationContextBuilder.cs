/*
 * Gathers everything a project-wide quotation comparison calculation needs into one context
 * object. Build reads the project's quotation comparisons and stored calculation results through
 * the two controller services. It then loads currencies, take-off defines and global defines
 * through three private helpers, each keyed by the project Id of the scheduled context. The
 * resulting context also carries a lookup from each quoter Id to that quoter's independent cost
 * estimate. It starts with an empty results list that the calculation fills through AddResult.
 * Nothing is kept between Build calls, so each call yields a new, separate context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.Common;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders
{
    /// <summary>
    /// Holds only the injected, readonly services; all data read for a project lives in the context
    /// that Build returns, not in this builder.
    /// </summary>
    public class QuotationComparisonCalculationContextBuilder : IQuotationComparisonCalculationContextBuilder, IAmAQuotationComparisonCalculatorDependency
    {
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly IQuotationComparisonCalculationResultControllerService _quotationComparisonCalculationResultControllerService;
        private readonly ICurrencyQueryDomainService _currencyQueryDomainService;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;
        private readonly IGlobalDefineListRepository _globalDefineListRepository;

        public QuotationComparisonCalculationContextBuilder(
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IQuotationComparisonCalculationResultControllerService quotationComparisonCalculationResultControllerService,
            ICurrencyQueryDomainService currencyQueryDomainService,
            ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService,
            IGlobalDefineListRepository globalDefineListRepository)
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _quotationComparisonCalculationResultControllerService = quotationComparisonCalculationResultControllerService;
            _currencyQueryDomainService = currencyQueryDomainService;
            _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
            _globalDefineListRepository = globalDefineListRepository;
        }

        /// <summary>
        /// Each source is read once per call, and the same comparisons array feeds both the
        /// translated models and the quoter lookup, so both describe the same snapshot of the
        /// project.
        /// </summary>
        public IQuotationComparisonCalculationContext Build(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            IQuotationComparisonDomainModel[] quotationComparisons = _quotationComparisonControllerService.GetForRead(scheduledCalculationContext.ProjectId);

            IQuotationComparisonCalculationResultDomainModel[] quotationComparisonCalculationResults = _quotationComparisonCalculationResultControllerService.GetForRead(scheduledCalculationContext.ProjectId);

            // The Select is deferred, so QuotationComparisons holds a query and ToCalculationModel
            // runs again on every enumeration of that property, while the quoter dictionary is
            // built right away. Quoters of all comparisons are flattened into one dictionary keyed
            // by quoter Id; for example, two comparisons with 3 and 2 quoters, all with distinct
            // Ids, give 5 entries.
            return new QuotationComparisonCalculationContext(
                quotationComparisons
                    .Select(QuotationComparisonTranslation.ToCalculationModel),
                quotationComparisonCalculationResults,
                GetProjectCurrencies(scheduledCalculationContext.ProjectId),
                GetTakeOffVariables(scheduledCalculationContext.ProjectId),
                GetGlobalDefines(scheduledCalculationContext.ProjectId),
                scheduledCalculationContext.ProjectId,
                scheduledCalculationContext.CancellationToken,
                quotationComparisons
                    .SelectMany(quotationComparison => quotationComparison.QuoterList.Quoters)
                    .ToDictionaryWithCapacity(quoter => quoter.Id, quoter => quoter.IndependentCostEstimate));
        }

        /// <summary>
        /// Project-level context handed to the calculator: its inputs are fixed at construction,
        /// and only the results list grows afterwards.
        /// </summary>
        private sealed class QuotationComparisonCalculationContext : QuotationComparisonCalculationContextBase, IQuotationComparisonCalculationContext
        {
            /// <summary>
            /// Starts empty for every run and is filled only through AddResult; PreviousResults
            /// keeps what was stored before this run, apart from these.
            /// </summary>
            private readonly List<IQuotationComparisonCalculationResultDomainModel> _results;

            /// <summary>
            /// The base constructor takes global defines before take-off defines, the reverse of
            /// this constructor's parameter order; both have the same type and are passed by
            /// position, so swapping them would silently mix up the two variable sets.
            /// </summary>
            public QuotationComparisonCalculationContext(
                IEnumerable<QuotationComparisonCalculationModel> quotationComparisons,
                IEnumerable<IQuotationComparisonCalculationResultDomainModel> previousResults,
                ProjectCurrencyCalculationModel[] projectCurrencies,
                GlobalVariables takeOffDefineVariables,
                GlobalVariables globalDefineVariables,
                Guid projectId,
                CancellationToken cancellationToken,
                Dictionary<Guid, ICostEstimateDomainModel> independentCostEstimateByQuoterId)
                : base(projectId, projectCurrencies, globalDefineVariables, takeOffDefineVariables, cancellationToken)
            {
                _results = new List<IQuotationComparisonCalculationResultDomainModel>();

                QuotationComparisons = quotationComparisons;
                PreviousResults = previousResults;
                IndependentCostEstimateByQuoterId = independentCostEstimateByQuoterId;
            }

            /// <summary>
            /// Exposes the live list, so enumerating after later AddResult calls sees the new
            /// entries, while adding during an enumeration makes List throw.
            /// </summary>
            public IEnumerable<IQuotationComparisonCalculationResultDomainModel> Results => _results;

            public IEnumerable<QuotationComparisonCalculationModel> QuotationComparisons { get; }

            public IEnumerable<IQuotationComparisonCalculationResultDomainModel> PreviousResults { get; }

            /// <summary>
            /// Appends with no check for null or duplicates; Results yields entries in the order of
            /// these calls.
            /// </summary>
            public void AddResult(IQuotationComparisonCalculationResultDomainModel newResult)
            {
                _results.Add(newResult);
            }

            public Dictionary<Guid, ICostEstimateDomainModel> IndependentCostEstimateByQuoterId { get; }
        }

        /// <summary>
        /// Translates each project currency to its calculation model and materialises an array, so
        /// later reads of the context reuse it instead of querying again.
        /// </summary>
        private ProjectCurrencyCalculationModel[] GetProjectCurrencies(Guid projectId)
        {
            return _currencyQueryDomainService.GetProjectCurrencies(projectId)
                .Select(CommonCalculationModelTranslation.ToCalculationModel)
                .ToArray();
        }

        /// <summary>
        /// Copies each take-off define into a fresh GlobalVariables set by name, value and
        /// description; unlike the global defines, no reference is passed.
        /// </summary>
        private GlobalVariables GetTakeOffVariables(Guid projectId)
        {
            var takeOffDefines = _takeOffDefinesQueryDomainService.GetTakeOffDefines(projectId);

            var takeOffDefineVariables = new GlobalVariables();

            foreach (var takeOffDefine in takeOffDefines.TakeOffDefineList.TakeOffDefines)
            {
                takeOffDefineVariables.SetValue(takeOffDefine.Name, takeOffDefine.Value, description: takeOffDefine.Description);
            }

            return takeOffDefineVariables;
        }

        /// <summary>
        /// Same pattern as the take-off defines, but each global define's Reference is passed along
        /// with its name, value and description.
        /// </summary>
        private GlobalVariables GetGlobalDefines(Guid projectId)
        {
            var globalDefines = _globalDefineListRepository.GetForRead(projectId);

            var globalDefineVariables = new GlobalVariables();

            foreach (var globalDefine in globalDefines.Items)
            {
                globalDefineVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
            }

            return globalDefineVariables;
        }
    }
}
