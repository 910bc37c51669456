/*
 * Shared state for calculating one cost estimate: variables, calculated resources looked up by
 * Guid or by name, lines keyed by number, their results, matrix results by matrix name and
 * collected messages. The line formula executor, the estimate mode, what the estimate represents
 * and the cancellation token are settable, so a caller can assign them after the context is built.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ICostEstimateCalculationContext : ICalculationContextBase
    {
        Guid ContextId { get; }
        Variables Variables { get; }
        /// <summary>
        /// The same resource summaries are reachable through two keys, so a formula can find a
        /// resource by Guid or by name.
        /// </summary>
        IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; }
        IDictionary<string, IResourceCalculationResultSummary> CalculatedResourcesByName { get; }
        ICostEstimateLineFormulaExecutor LineFormulaExecutor { get; set; }
        CostEstimateCalculationMode EstimateMode { get; set; }
        EstimateRepresents EstimateRepresents { get; set; }
        string ParentCode { get; }
        /// <summary>
        /// Parent quantity, estimated quantity and duration are nullable, so any formula reading
        /// them must handle a missing value.
        /// </summary>
        decimal? ParentQuantity { get; }
        decimal? ParentEstimatedQuantity { get; }
        decimal? ParentDuration { get; }
        /// <summary>
        /// Keyed by line number, so a line can be found directly from an int reference.
        /// </summary>
        IDictionary<int, ICostEstimateLine> Lines { get; }
        IEnumerable<ICostEstimateLineCalculationResult> Results { get; }
        ProjectMessageSource ViewTarget { get; }
        IList<ProjectMessage> ProjectMessages { get; }
        IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; }
        /// <summary>
        /// Settable so that a caller's token can be attached to an existing context.
        /// </summary>
        CancellationToken CancellationToken { get; set; }
    }
}
