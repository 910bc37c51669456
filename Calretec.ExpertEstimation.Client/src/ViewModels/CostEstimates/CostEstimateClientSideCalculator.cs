/*
 * Calculate queues a background task. CalculateBackground then snapshots the view model into the
 * adapter classes, builds a calculation context, runs the shared calculator and copies the line
 * results back onto the line view models. Two flags of shared state coordinate this:
 * _calculationPending makes calls merge while a run is queued, and _cancellation is swapped out by
 * CancelCalculation. The run lock keeps runs one at a time. SetCostEstimateId and SetLockScope
 * affect only runs that read them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// Calculates an open cost estimate on the client with the shared cost estimate calculator, so
    /// the grid shows line quantities, formula errors and the total while the estimate is edited
    /// and before it is saved. Runs in the background; calls that arrive before a queued run starts
    /// are merged into it. Publishes ClientSideCostEstimateCalculationCompletedClientMessage after
    /// each run.
    /// </summary>
    public class CostEstimateClientSideCalculator : ICostEstimateClientSideCalculator
    {
        /// <summary>
        /// Lets callers make one calculator per lock scope.
        /// </summary>
        public delegate CostEstimateClientSideCalculator Factory(Guid lockScope);

        private readonly IClientEventBroker _clientEventBroker;
        private readonly ICostEstimateCalculator _costEstimateCalculator;
        private readonly ICostEstimateLineFormulaExecutor _lineFormulaExecutor;
        private readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// Held for a whole run, so two background tasks never calculate or write line view models
        /// at the same time.
        /// </summary>
        private readonly object _calculationMutex = new object();
        /// <summary>
        /// Guards only _calculationPending. When both locks are taken, the run lock is taken first.
        /// </summary>
        private readonly object _calculationPendingMutex = new object();
        /// <summary>
        /// True from the moment Calculate queues a task until that task gets the run lock.
        /// </summary>
        private bool _calculationPending;
        /// <summary>
        /// Replaced rather than reset by CancelCalculation. Each run keeps the token it was given.
        /// </summary>
        private CancellationTokenSource _cancellation = new CancellationTokenSource();
        /// <summary>
        /// Null until SetCostEstimateId is called; runs then use Guid.Empty as the estimate id.
        /// </summary>
        private Guid? _costEstimateId;

        public CostEstimateClientSideCalculator(IClientEventBroker clientEventBroker, ICostEstimateCalculator costEstimateCalculator,
            ICostEstimateLineFormulaExecutor lineFormulaExecutor, IResourceProvider resourceProvider, Guid lockScope)
        {
            _clientEventBroker = clientEventBroker;
            _costEstimateCalculator = costEstimateCalculator;
            _lineFormulaExecutor = lineFormulaExecutor;
            _resourceProvider = resourceProvider;
            LockScope = lockScope;
        }

        public Guid LockScope { get; private set; }

        public ProjectMessageSource ProjectMessageSource { get; set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public void SetCostEstimateId(Guid? costEstimateId)
        {
            _costEstimateId = costEstimateId;
        }

        public void Calculate(GlobalVariables globalDefines, GlobalVariables takeOffDefines, CostEstimateViewModel costEstimate, Action onCompletion = null)
        {
            if (costEstimate == null)
            {
                throw new ArgumentNullException(nameof(costEstimate));
            }

            // For example, edit 1 arrives during a run and queues task A, which waits for the run
            // lock. Edits 2 and 3 return here. Task A then snapshots lines that include all three
            // edits. However, it uses the defines passed with edit 1, and the onCompletion
            // callbacks of edits 2 and 3 are dropped.
            lock (_calculationPendingMutex)
            {
                // A run is already queued and will pick up the latest lines when it starts.
                if (_calculationPending)
                {
                    return;
                }

                _calculationPending = true;
            }

            // The token is captured before queueing, so a CancelCalculation made after this point
            // cancels this run.
            var token = _cancellation.Token;
            // Passing the token means a task cancelled before it starts never runs at all.
            var task = Task.Run(() => CalculateBackground(globalDefines, takeOffDefines, costEstimate, token), token);
            if (onCompletion != null)
            {
                // The callback still fires when a run returns early on cancellation, because that
                // counts as normal completion. It is skipped only if the task faults or never
                // starts.
                task.ContinueWith(t => onCompletion.Invoke(), TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        /// <summary>
        /// Stops the running calculation between two lines and drops queued ones; the next call to
        /// Calculate starts afresh.
        /// </summary>
        public void CancelCalculation()
        {
            // The new source is installed before the old one is cancelled, so Calculate calls
            // racing with this already get a fresh token.
            var previous = Interlocked.Exchange(ref _cancellation, new CancellationTokenSource());
            previous.Cancel();
            lock (_calculationPendingMutex)
            {
                // Clearing the flag makes the next Calculate queue a new task instead of merging
                // into a cancelled one.
                _calculationPending = false;
            }
        }

        private void CalculateBackground(GlobalVariables globalDefines, GlobalVariables takeOffDefines, CostEstimateViewModel costEstimate,
            CancellationToken token)
        {
            lock (_calculationMutex)
            {
                lock (_calculationPendingMutex)
                {
                    // Cleared before the snapshot, so any call arriving from now on queues another
                    // run that will see its own edits.
                    _calculationPending = false;
                }

                // A run cancelled while it waited for the lock stops before reading anything.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                var estimate = new ClientCostEstimate(_costEstimateId ?? Guid.Empty, costEstimate);
                var result = new ClientCostEstimateResult(estimate.Id);
                // The resource dictionary is rebuilt on every run. The line dictionary is keyed by
                // LineNumber, so two lines with the same number make ToDictionary throw and fault
                // the task.
                var context = new CostEstimateCalculationContext(
                    estimate.Id,
                    BuildVariables(globalDefines, takeOffDefines, costEstimate),
                    _resourceProvider.GetLocalAndLinkedResourcesById().ToDictionary(r => r.Key, r => (IResourceCalculationResultSummary)r.Value),
                    costEstimate.ParentCode,
                    costEstimate.ParentQuantity,
                    costEstimate.ParentEstimatedQuantity,
                    costEstimate.ParentDuration,
                    estimate.Lines.ToDictionary(l => l.LineNumber),
                    result.LineResults,
                    ProjectMessageSource,
                    _lineFormulaExecutor,
                    estimate.Mode,
                    estimate.EstimateRepresents,
                    new List<ProjectMessage>())
                {
                    CancellationToken = token
                };

                // A cancelled calculator run may still return here; the check below then discards
                // its partial results.
                _costEstimateCalculator.Calculate(context, estimate, result, costEstimate.IsParentExcludedFromProject);

                if (token.IsCancellationRequested)
                {
                    // Nothing is written back after cancellation, so the grid keeps the values
                    // from the last finished run.
                    return;
                }

                // This runs on the background thread, inside the run lock.
                PopulateLineViewModels(costEstimate, result);
            }

            // Published outside the run lock and only after results are written. LockScope is read
            // at this point, so a scope change made during the run is reflected.
            _clientEventBroker.PublishClientMessage(new ClientSideCostEstimateCalculationCompletedClientMessage(LockScope));
        }

        /// <summary>
        /// The estimate's question defines fall back to their default value when unanswered.
        /// </summary>
        private static Variables BuildVariables(GlobalVariables globalDefines, GlobalVariables takeOffDefines, CostEstimateViewModel costEstimate)
        {
            var questionVariables = new GlobalVariables();
            foreach (var questionDefine in costEstimate.QuestionDefines?.Defines ?? Enumerable.Empty<IQuestionDefine>())
            {
                // If both the answer and the default are null, the define is set to null.
                questionVariables.SetValue(questionDefine.Name, questionDefine.Value ?? questionDefine.DefaultValue, questionDefine.Question);
            }

            var managedVariables = new GlobalVariables();
            // Managed defines carry their value as it is, with no default fallback.
            foreach (var managedDefine in costEstimate.ManagedDefines?.Defines ?? Enumerable.Empty<IManagedDefine>())
            {
                managedVariables.SetValue(managedDefine.Name, managedDefine.Value, managedDefine.Description, managedDefine.Reference);
            }

            // Null global or take-off defines become empty sets, so the calculator always gets all
            // four variable groups.
            return new Variables(globalDefines ?? new GlobalVariables(), takeOffVariables: takeOffDefines ?? new GlobalVariables(),
                questionVariables: questionVariables, managedVariables: managedVariables);
        }

        private static void PopulateLineViewModels(CostEstimateViewModel costEstimate, ClientCostEstimateResult result)
        {
            // Keyed by line id; duplicate result ids would make ToDictionary throw.
            var resultsByLineId = result.LineResults.ToDictionary(r => r.Id);
            // Iterates a copy of the lines. Lines added after the snapshot have no result and are
            // skipped, and lines removed since are simply absent.
            foreach (var line in costEstimate.Lines.ToArray())
            {
                if (!resultsByLineId.TryGetValue(line.Id, out var lineResult))
                {
                    continue;
                }

                line.ResourceQuantity = lineResult.ResourceQuantity;
                line.CompiledFormula = lineResult.CompiledFormula;
                line.FormulaError = lineResult.FormulaError;
                // Reset before copying, so defines a line no longer references disappear from it.
                line.ResetReferencedDefines();
                foreach (var define in lineResult.ReferencedDefines)
                {
                    line.ReferencedDefines[define.Key] = define.Value;
                }
            }

            costEstimate.Total = result.Total;
        }

        /// <summary>
        /// The open estimate as the shared calculator reads it: a snapshot of its lines taken when
        /// the run starts, so edits made during the run wait for the next one.
        /// </summary>
        internal sealed class ClientCostEstimate : ICostEstimate
        {
            public ClientCostEstimate(Guid id, CostEstimateViewModel costEstimate)
            {
                Id = id;
                // ToArray copies the collection first, and each line's values are copied into an
                // adapter, so edits during the run do not reach the calculator.
                Lines = costEstimate.Lines.ToArray().Select(l => (ICostEstimateLine)new ClientCostEstimateLine(l)).ToArray();
                Mode = costEstimate.Mode;
                EstimateRepresents = costEstimate.EstimateRepresents;
                QuestionDefines = costEstimate.QuestionDefines;
                ManagedDefines = costEstimate.ManagedDefines;
            }

            public Guid Id { get; }

            public IReadOnlyCollection<ICostEstimateLine> Lines { get; }

            public CostEstimateCalculationMode Mode { get; set; }

            public EstimateRepresents EstimateRepresents { get; set; }

            public IQuestionDefines QuestionDefines { get; }

            public IManagedDefines ManagedDefines { get; }

            /// <summary>
            /// Linear search; returns null when no line matches.
            /// </summary>
            public ICostEstimateLine GetLineById(Guid id) => Lines.FirstOrDefault(l => l.Id == id);

            public ICostEstimateLine GetLineByNumber(int lineNumber) => Lines.FirstOrDefault(l => l.LineNumber == lineNumber);
        }

        /// <summary>
        /// Copies one line view model's values at snapshot time. The view model's Quantity,
        /// Production and Number become the entered values.
        /// </summary>
        private sealed class ClientCostEstimateLine : ICostEstimateLine
        {
            public ClientCostEstimateLine(CostEstimateLineViewModel line)
            {
                Id = line.Id;
                LineNumber = line.LineNumber;
                Description = line.Description;
                Formula = line.Formula;
                EnteredQuantity = line.Quantity;
                EnteredProduction = line.Production;
                EnteredNumber = line.Number;
                ResourceId = line.ResourceId;
                IsExcluded = line.IsExcluded;
                MatrixItemIdentifier = line.MatrixItemIdentifier;
                Highlight = line.Highlight;
                IsBold = line.IsBold;
                IsItalics = line.IsItalics;
                IsUnderlined = line.IsUnderlined;
                Tags = line.Tags;
            }

            public Guid Id { get; }
            public int LineNumber { get; }
            public string Description { get; }
            public string Formula { get; }
            public decimal? EnteredQuantity { get; set; }
            public decimal? EnteredProduction { get; set; }
            public decimal? EnteredNumber { get; set; }
            public Guid? ResourceId { get; }
            public bool IsExcluded { get; }
            /// <summary>
            /// Always false for client-side runs.
            /// </summary>
            public bool IsEligibleForProrata => false;
            public MatrixItemIdentifier MatrixItemIdentifier { get; set; }
            public Color? Highlight { get; }
            public bool IsBold { get; set; }
            public bool IsItalics { get; set; }
            public bool IsUnderlined { get; set; }
            public string Tags { get; }
        }

        /// <summary>
        /// Collects the calculator's output for one run. Only Total and LineResults are read back
        /// by PopulateLineViewModels.
        /// </summary>
        private sealed class ClientCostEstimateResult : ICostEstimateCalculationResult
        {
            public ClientCostEstimateResult(Guid id)
            {
                Id = id;
            }

            public Guid Id { get; }

            public decimal Total { get; set; }

            public decimal TotalExcludingResourcesWithSellRates { get; set; }

            public IList<ICostEstimateLineCalculationResult> LineResults { get; } = new List<ICostEstimateLineCalculationResult>();

            public ResourceUsage ResourceUsage { get; } = new ResourceUsage();

            public MatrixItemUsage MatrixItemUsage { get; } = new MatrixItemUsage();

            public void UpdateResult(ICostEstimateCalculationResult newResultData)
            {
                Total = newResultData.Total;
                TotalExcludingResourcesWithSellRates = newResultData.TotalExcludingResourcesWithSellRates;
                // Cleared and refilled rather than replaced, because the context was built with a
                // reference to this same list. ResourceUsage and MatrixItemUsage are left
                // untouched.
                LineResults.Clear();
                foreach (var lineResult in newResultData.LineResults)
                {
                    LineResults.Add(lineResult);
                }
            }
        }
    }
}
