/*
 * Holds the shared state for calculating one cost estimate: variables, calculated resource
 * summaries, the parent item's code, quantity, estimated quantity and duration, the estimate lines
 * and their results, the line formula executor, the calculation mode and the message list. The two
 * shorter constructors chain into the full one, passing null for the matrix results, and the first
 * also passes null for the estimated quantity. Resource summaries are kept keyed by id as
 * supplied, and keyed by name through a map built lazily from them. Messages go into the list the
 * caller passed in, so the caller sees every message added during the calculation.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
    using Calretec.ExpertEstimation.Calculations.Results;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public class CostEstimateCalculationContext : ICostEstimateCalculationContext
    {
        /// <summary>
        /// Built on the first read of CalculatedResourcesByName from whatever
        /// CalculatedResourcesById holds at that moment. Assigning a new CalculatedResourcesById
        /// afterwards leaves the cached name map unchanged.
        /// </summary>
        private Lazy<IDictionary<string, IResourceCalculationResultSummary>> _calculatedResourcesByName;

        /// <summary>
        /// Short form with no estimated quantity and no matrix results; both reach the full
        /// constructor as null, and ViewTarget falls back to the message source.
        /// </summary>
        public CostEstimateCalculationContext(
            Guid contextId,
            Variables variables,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResourcesById,
            string parentCode,
            decimal? parentQuantity,
            decimal? parentDuration,
            IDictionary<int, ICostEstimateLine> lines,
            IEnumerable<ICostEstimateLineCalculationResult> results,
            ProjectMessageSource projectMessageSource,
            Calculators.ICostEstimateLineFormulaExecutor lineFormulaExecutor,
            CostEstimateCalculationMode estimateMode,
            EstimateRepresents estimateRepresents,
            IList<ProjectMessage> projectMessages)
          : this(
                contextId, variables, calculatedResourcesById, parentCode, parentQuantity, null, parentDuration, lines, results, projectMessageSource, lineFormulaExecutor,
                estimateMode, estimateRepresents, projectMessages, null)
        {
        }

        /// <summary>
        /// Same as the full constructor, except that matrix results are passed as null and
        /// viewTarget is left at its default.
        /// </summary>
        public CostEstimateCalculationContext(
            Guid contextId,
            Variables variables,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResourcesById,
            string parentCode,
            decimal? parentQuantity,
            decimal? parentEstimatedQuantity,
            decimal? parentDuration,
            IDictionary<int, ICostEstimateLine> lines,
            IEnumerable<ICostEstimateLineCalculationResult> results,
            ProjectMessageSource projectMessageSource,
            Calculators.ICostEstimateLineFormulaExecutor lineFormulaExecutor,
            CostEstimateCalculationMode estimateMode,
            EstimateRepresents estimateRepresents,
            IList<ProjectMessageTypes.ProjectMessage> projectMessages) :
            this(
                contextId, variables, calculatedResourcesById, parentCode, parentQuantity, parentEstimatedQuantity, parentDuration, lines, results, projectMessageSource,
                lineFormulaExecutor, estimateMode, estimateRepresents, projectMessages, null)
        {
        }

        /// <summary>
        /// Full constructor. Every other constructor ends here, and so does the overhead schedule
        /// subclass. When viewTarget is omitted or null, ViewTarget takes the value of
        /// projectMessageSource.
        /// </summary>
        public CostEstimateCalculationContext(
            Guid contextId,
            Variables variables,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResourcesById,
            string parentCode,
            decimal? parentQuantity,
            decimal? parentEstimatedQuantity,
            decimal? parentDuration,
            IDictionary<int, ICostEstimateLine> lines,
            IEnumerable<ICostEstimateLineCalculationResult> results,
            ProjectMessageSource projectMessageSource,
            Calculators.ICostEstimateLineFormulaExecutor lineFormulaExecutor,
            CostEstimateCalculationMode estimateMode,
            EstimateRepresents costEstimateEstimateRepresents,
            IList<ProjectMessage> projectMessages,
            IDictionary<string, IMatrixCalculationResult> matrixItemResultsByMatrixName,
            ProjectMessageTypes.ProjectMessageSource? viewTarget = null)
        {
            this.ContextId = contextId;
            this.EstimateMode = estimateMode;
            this.EstimateRepresents = costEstimateEstimateRepresents;
            this.Variables = variables;

            this.CalculatedResourcesById = calculatedResourcesById;
            this._calculatedResourcesByName = new Lazy<IDictionary<string, IResourceCalculationResultSummary>>(() =>
            {
                // An empty source gets a new empty map straight away, without calling the
                // extension method.
                if (this.CalculatedResourcesById.Values.Any() == false)
                {
                    return new Dictionary<string, IResourceCalculationResultSummary>();
                }
                else
                {
                    // Keyed by each summary's Name, so lookups by name depend on the names the
                    // resource summaries carry.
                    return this.CalculatedResourcesById.Values.ToDictionaryWithCapacity(r => r.Name);
                }
            });

            this.ParentCode = parentCode;
            this.ParentQuantity = parentQuantity;
            this.ParentEstimatedQuantity = parentEstimatedQuantity;
            this.ParentDuration = parentDuration;
            this.Lines = lines;
            this.Results = results;
            this.ProjectMessageSource = projectMessageSource;
            this.LineFormulaExecutor = lineFormulaExecutor;
            this.ProjectMessages = projectMessages;

            this.MatrixItemResultsByMatrixName = matrixItemResultsByMatrixName;
            // For example, a context built through either shorter constructor reports messages
            // against its own ProjectMessageSource.
            this.ViewTarget = viewTarget ?? projectMessageSource;
        }

        public Guid ContextId { get; }

        public Variables Variables { get; }

        public IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; }

        public ProjectMessageTypes.ProjectMessageSource ViewTarget { get; }

        /// <summary>
        /// The constructors never set this, so it stays at default(CancellationToken), which cannot
        /// be cancelled, until a caller assigns a token.
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// Replacing this after CalculatedResourcesByName has been read does not change the name
        /// map (see _calculatedResourcesByName).
        /// </summary>
        public IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; set; }

        public IDictionary<string, IResourceCalculationResultSummary> CalculatedResourcesByName
        {
            get
            {
                return this._calculatedResourcesByName.Value;
            }
        }

        public Calculators.ICostEstimateLineFormulaExecutor LineFormulaExecutor { get; set; }

        public CostEstimateCalculationMode EstimateMode { get; set; }

        public EstimateRepresents EstimateRepresents { get; set; }

        public string ParentCode { get; private set; }

        public decimal? ParentQuantity { get; private set; }

        public decimal? ParentEstimatedQuantity { get; private set; }

        public decimal? ParentDuration { get; private set; }

        public IDictionary<int, ICostEstimateLine> Lines { get; private set; }

        public IEnumerable<ICostEstimateLineCalculationResult> Results { get; private set; }

        public ProjectMessageSource ProjectMessageSource { get; private set; }

        public IList<ProjectMessage> ProjectMessages { get; private set; }

        /// <summary>
        /// Appends to the list supplied at construction, so the message is visible to whoever owns
        /// that list; a null list makes this throw NullReferenceException.
        /// </summary>
        public void AddProjectMessage(ProjectMessage message)
        {
            this.ProjectMessages.Add(message);
        }
    }
}
