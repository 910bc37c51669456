/*
 * Gathers every input and all working state for one spread calculation of a project. The
 * constructor stores the caller's data and builds lookups once: direct and overhead schedule items
 * by id, matrix results by matrix name, and, for each user column, every direct item's value.
 * Project messages are filed under whichever calculator step is current, so callers must set
 * CurrentStep before adding the messages of a step. The spread result, spread group items, pools
 * and margin dictionaries start empty, and the setters on several of them let later steps replace
 * them.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class SpreadCalculatorContext : ISpreadCalculatorContext
    {
        /// <summary>
        /// Message lists are created on demand, one per step that has received at least one
        /// message.
        /// </summary>
        private readonly IDictionary<SpreadCalculatorStep, IList<ProjectMessage>> _projectMessagesByStep = new Dictionary<SpreadCalculatorStep, IList<ProjectMessage>>();

        public SpreadCalculatorContext(
            Guid projectId,
            CancellationToken cancellationToken,
            Func<DateTimeOffset> systemTime,
            SpreadCalculatorSettings spreadCalculatorSettings,
            GlobalVariables globalVariables,
            GlobalVariables takeOffVariables,
            UserColumn[] userColumns,
            IEnumerable<IBaseResource> baseResources,
            IEnumerable<IBaseResourceCalculationResult> baseResourceCalculationResults,
            IEnumerable<IDirectScheduleItemForSpreadCalculations> directCostScheduleItems,
            IEnumerable<IScheduleItemForSpreadCalculations> overheadCostScheduleItems,
            IEnumerable<ISpreadGroup> spreadGroups,
            IEnumerable<IGroupResource> groupResources,
            IProjectMarginResults projectMarginResults,
            ProjectEstimatedCosts projectEstimatedCosts,
            IEnumerable<IMatrix> matrices,
            IMatrixCalculationResults matricesResults,
            IFormulaFactory<DirectCostScheduleItemCalculationContext> formulaFactoryForItemResult,
            IFormulaFactory<DirectCostScheduleItemSpreadCalculationContext> formulaFactoryForSpread,
            TaxInformationDto taxInformationDto,
            bool isEscalationFactoredInSpreading)
        {
            ProjectId = projectId;
            CancellationToken = cancellationToken;
            SystemTime = systemTime;
            SpreadCalculatorSettings = spreadCalculatorSettings;
            GlobalVariables = globalVariables;
            TakeOffVariables = takeOffVariables;
            UserColumns = userColumns;
            BaseResources = baseResources;
            BaseResourceCalculationResults = baseResourceCalculationResults;
            SpreadGroups = spreadGroups;
            GroupResources = groupResources;
            ProjectMarginResults = projectMarginResults;
            ProjectEstimatedCosts = projectEstimatedCosts;
            // Copied to an array so that Matrices can be enumerated repeatedly without re-running
            // the caller's sequence.
            Matrices = matrices.ToArray();
            MatricesResults = matricesResults;
            FormulaFactoryForItemResult = formulaFactoryForItemResult;
            FormulaFactoryForSpread = formulaFactoryForSpread;
            ProjectSpreadResult = new ProjectSpreadResult();
            TaxInformation = taxInformationDto;
            // Uses the resource properties assigned above, so it must stay after those
            // assignments.
            ResourceUsageCalculator = new ResourceUsageCalculatorWithSellRates(BaseResources, BaseResourceCalculationResults);
            SpreadGroupItems = new List<ISpreadGroupSpreadItem>();
            // Keyed by each item's own Id; GetUserDefinedColumnValueLookup and
            // HiddenDirectCostScheduleItemsById read from this map.
            DirectCostScheduleItemsById = directCostScheduleItems.ToDictionaryWithCapacity(k => k.Id);
            OverheadCostScheduleItemsById = overheadCostScheduleItems.ToDictionaryWithCapacity(k => k.Id);
            // Flattens the per-id matrix results into a lookup by MatrixName, so formulas can find
            // a matrix result by its name.
            MatrixItemResultsByMatrixName = MatricesResults.ItemsById.Values.ToDictionaryWithCapacity(r => r.MatrixName);
            // Must follow the assignments of UserColumns and DirectCostScheduleItemsById, because
            // the lookup reads both while it is being built.
            UserDefinedColumnValueLookup = GetUserDefinedColumnValueLookup();
            Pools = new SpreadPools();

            ExtraMarginByItemId = new Dictionary<Guid, Dictionary<ResourceType, decimal?>>();
            OverrideMarginByItemId = new Dictionary<Guid, Dictionary<ResourceType, decimal?>>();

            IsEscalationFactoredInSpreading = isEscalationFactoredInSpreading;
        }

        /// <summary>
        /// Builds a table from column reference to (item id to that item's value). For example, two
        /// user columns and three direct items give two inner dictionaries of three entries each.
        /// Any missing value throws and aborts construction of the context. If two columns share a
        /// Reference, the later one overwrites the earlier.
        /// </summary>
        internal Dictionary<string, Dictionary<Guid, string>> GetUserDefinedColumnValueLookup()
        {
            var dict = new Dictionary<string, Dictionary<Guid, string>>();

            UserColumns.ForEach(column =>
            {
                dict[column.Reference] = DirectCostScheduleItemsById.Values.ToDictionary(
                    i => i.Id,
                    i =>
                    {
                        // The outer table is keyed by column.Reference, but the item's values are
                        // looked up by column.Id.
                        if (!i.UserColumnValues.TryGetValue(column.Id, out string value))
                        {
                            throw new ExpertEstimationException(
                                $"User Defined Column {column.Name} was not found on Direct Cost Schedule Line Number: {i.LineNumber}.");
                        }

                        return value;
                    });
            });

            return dict;
        }

        /// <summary>
        /// Holds the enum's default value until a caller sets it. It decides both where
        /// AddProjectMessage files a message and which step GetProjectMessagesForStep reads by
        /// default.
        /// </summary>
        public SpreadCalculatorStep CurrentStep { get; set; }

        public ProjectMessageSource ProjectMessageSource => ProjectMessageSource.Spread;

        public void AddProjectMessage(ProjectMessage message)
        {
            _projectMessagesByStep.GetOrAdd(CurrentStep, step => new List<ProjectMessage>()).Add(message);
        }

        public IList<ProjectMessage> GetProjectMessagesForStep(SpreadCalculatorStep? step = null)
        {
            // A null step means the current step. A step with no messages gets a new empty list
            // that is not stored, so anything added to that list is not kept by the context.
            return _projectMessagesByStep.GetValueOrDefault(step ?? CurrentStep) ?? new List<ProjectMessage>();
        }

        public Guid ProjectId { get; }

        public CancellationToken CancellationToken { get; }

        public Func<DateTimeOffset> SystemTime { get; }

        public ProjectSpreadResult ProjectSpreadResult { get; }
        /// <summary>
        /// Builds a new combined list of every step's messages on each read, so adding to the
        /// returned list does not record a message.
        /// </summary>
        public IList<ProjectMessage> ProjectMessages => _projectMessagesByStep.SelectMany(i => i.Value).ToList();
        public SpreadCalculatorSettings SpreadCalculatorSettings { get; }
        public GlobalVariables GlobalVariables { get; }
        public GlobalVariables TakeOffVariables { get; }
        public UserColumn[] UserColumns { get; }
        public IEnumerable<IBaseResource> BaseResources { get; }
        public IEnumerable<IBaseResourceCalculationResult> BaseResourceCalculationResults { get; }
        public IEnumerable<ISpreadGroup> SpreadGroups { get; }
        public IEnumerable<IGroupResource> GroupResources { get; }
        public IProjectMarginResults ProjectMarginResults { get; }
        public ProjectEstimatedCosts ProjectEstimatedCosts { get; }
        public IMatrix[] Matrices { get; }
        public IMatrixCalculationResults MatricesResults { get; }
        public IFormulaFactory<DirectCostScheduleItemCalculationContext> FormulaFactoryForItemResult { get; }

        public IFormulaFactory<DirectCostScheduleItemSpreadCalculationContext> FormulaFactoryForSpread { get; }

        /// <summary>
        /// Filtered again on each access by IsHidden, which returns a new dictionary every time, so
        /// callers in loops should keep the result.
        /// </summary>
        public IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> HiddenDirectCostScheduleItemsById =>
            DirectCostScheduleItemsById.Values.Where(kvp => kvp.IsHidden).ToDictionaryWithCapacity(i => i.Id);

        /// <summary>
        /// Filled once from the constructor's overhead items and keyed by their Id.
        /// </summary>
        public IDictionary<Guid, IScheduleItemForSpreadCalculations> OverheadCostScheduleItemsById { get; }
        /// <summary>
        /// Starts empty and has no setter, so steps add items to this same list.
        /// </summary>
        public IList<ISpreadGroupSpreadItem> SpreadGroupItems { get; }
        public TaxInformationDto TaxInformation { get; }
        public bool IsEscalationFactoredInSpreading { get; }
        /// <summary>
        /// Built in the constructor with sell rates from the base resources; the setter allows a
        /// step to put in another calculator.
        /// </summary>
        public IResourceUsageCalculatorWithSellRates ResourceUsageCalculator { get; set; }
        /// <summary>
        /// Starts as a new empty SpreadPools; the setter allows replacement.
        /// </summary>
        public ISpreadPools Pools { get; set; }
        public IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> DirectCostScheduleItemsById { get; }
        public Dictionary<string, MatrixCalculationResult> MatrixItemResultsByMatrixName { get; }
        public Dictionary<string, Dictionary<Guid, string>> UserDefinedColumnValueLookup { get; }
        /// <summary>
        /// Item id, then resource type, maps to an optional extra margin. It starts empty and the
        /// setter allows replacement.
        /// </summary>
        public IDictionary<Guid, Dictionary<ResourceType, decimal?>> ExtraMarginByItemId { get; set; }
        /// <summary>
        /// Has the same shape as ExtraMarginByItemId but holds override margins; it also starts
        /// empty.
        /// </summary>
        public IDictionary<Guid, Dictionary<ResourceType, decimal?>> OverrideMarginByItemId { get; set; }
    }
}
