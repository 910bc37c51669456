/*
 * Carries all the shared state for one spread calculation run. This includes project identity,
 * cancellation, a clock, the result being built, messages, settings, variables, resources, spread
 * groups, matrices, formula factories and the schedule items by Guid. Most members are read-only.
 * The resource usage calculator, the pools, the extra and override margins by item and the current
 * step can be replaced during the run. Messages can be read in full or requested for a single
 * calculation step.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public interface ISpreadCalculatorContext : ICalculationContextBase
    {
        Guid ProjectId { get; }
        /// <summary>
        /// Carries the token so long-running steps can observe cancellation.
        /// </summary>
        CancellationToken CancellationToken { get; }
        /// <summary>
        /// The current time comes from a function, so the clock can be swapped rather than read
        /// from the system directly.
        /// </summary>
        Func<DateTimeOffset> SystemTime { get; }
        ProjectSpreadResult ProjectSpreadResult { get; }
        IList<ProjectMessage> ProjectMessages { get; }
        /// <summary>
        /// The step parameter is optional and defaults to null when omitted.
        /// </summary>
        IList<ProjectMessage> GetProjectMessagesForStep(SpreadCalculatorStep? step = null);
        SpreadCalculatorSettings SpreadCalculatorSettings { get; }
        GlobalVariables GlobalVariables { get; }
        GlobalVariables TakeOffVariables { get; }
        UserColumn[] UserColumns { get; }
        IEnumerable<IBaseResource> BaseResources { get; }
        IEnumerable<IBaseResourceCalculationResult> BaseResourceCalculationResults { get; }
        IEnumerable<ISpreadGroup> SpreadGroups { get; }
        IEnumerable<IGroupResource> GroupResources { get; }
        IProjectMarginResults ProjectMarginResults { get; }
        Calculations.CalculatedEntities.ProjectEstimatedCosts ProjectEstimatedCosts { get; }
        IMatrix[] Matrices { get; }
        Dictionary<string, MatrixCalculationResult> MatrixItemResultsByMatrixName { get; }
        IMatrixCalculationResults MatricesResults { get; }
        /// <summary>
        /// Two formula factories are provided: this one builds formulas over the item calculation
        /// context, the next over the spread calculation context.
        /// </summary>
        IFormulaFactory<DirectCostScheduleItemCalculationContext> FormulaFactoryForItemResult { get; }
        IFormulaFactory<DirectCostScheduleItemSpreadCalculationContext> FormulaFactoryForSpread { get; }
        IList<ISpreadGroupSpreadItem> SpreadGroupItems { get; }
        TaxInformationDto TaxInformation { get; }
        IResourceUsageCalculatorWithSellRates ResourceUsageCalculator { get; set; }
        ISpreadPools Pools { get; set; }
        bool IsEscalationFactoredInSpreading { get; }
        /// <summary>
        /// Direct and hidden direct items share the direct item type, while overhead items use the
        /// base schedule item type.
        /// </summary>
        IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> DirectCostScheduleItemsById { get; }
        IDictionary<Guid, IScheduleItemForSpreadCalculations> OverheadCostScheduleItemsById { get; }
        IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> HiddenDirectCostScheduleItemsById { get; }
        /// <summary>
        /// Nested lookup: a string key first, then an item Guid that gives the column value.
        /// </summary>
        Dictionary<string, Dictionary<Guid, string>> UserDefinedColumnValueLookup { get; }
        IDictionary<Guid, Dictionary<ResourceType, decimal?>> ExtraMarginByItemId { get; set; }
        IDictionary<Guid, Dictionary<ResourceType, decimal?>> OverrideMarginByItemId { get; set; }

        /// <summary>
        /// Settable, so the run can record which step is currently active.
        /// </summary>
        SpreadCalculatorStep CurrentStep { get; set; }
    }
}
