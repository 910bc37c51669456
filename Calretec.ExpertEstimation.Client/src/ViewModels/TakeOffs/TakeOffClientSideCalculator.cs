/*
 * Recalculates a take-off on a background task and copies the results back onto its line view
 * models. Calculate needs a take-off id set first and coalesces calls: while one run is queued but
 * not yet started, further calls are ignored. CalculateBackground clears that pending flag when it
 * starts. It then runs the take-off calculator under a lock so that runs never overlap, writes
 * each line's results back and publishes TakeOffCalculationCompletedClientMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Interfaces;
using Action = System.Action;
using GlobalVariables = Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.GlobalVariables;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;

public class TakeOffClientSideCalculator : ITakeOffClientSideCalculator
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly ITakeOffCalculator _takeOffCalculator;
    private readonly ITakeOffLineFormulaExecutor _lineFormulaExecutor;

    /// <summary>
    /// Serializes whole calculation runs; a second run waits here until the first has written its
    /// results.
    /// </summary>
    private readonly object _calculationMutex = new();
    /// <summary>
    /// Guards only _calculationPending, so Calculate can check the flag without waiting for a run
    /// in progress.
    /// </summary>
    private readonly object _calculationPendingMutex = new();
    private bool _calculationPending;
    private Guid? _takeOffId;

    public TakeOffClientSideCalculator(IClientEventBroker clientEventBroker,
        ITakeOffCalculator takeOffCalculator, ITakeOffLineFormulaExecutor lineFormulaExecutor, Guid lockScope)
    {
        _clientEventBroker = clientEventBroker;
        _takeOffCalculator = takeOffCalculator;
        _lineFormulaExecutor = lineFormulaExecutor;

        SetLockScope(lockScope);
    }

    public ProjectMessageSource ProjectMessageSource { get; set; }

    public Guid LockScope { get; private set; }

    public void SetLockScope(Guid lockScope)
    {
        LockScope = lockScope;
    }

    public void SetTakeOffId(Guid takeOffId)
    {
        _takeOffId = takeOffId;
    }

    /// <summary>
    /// A call made while another run is queued is dropped: its arguments are discarded and its
    /// onCompletion is never invoked.
    /// </summary>
    public void Calculate(TakeOffViewModel takeOffViewModel, IEnumerable<IGlobalDefineDataModel> globalDefines,
        Action onCompletion = null)
    {
        if (_takeOffId == null)
            throw new InvalidOperationException("Take Off Id must be set prior to calling calculate.");

        lock (_calculationPendingMutex)
        {
            if (_calculationPending)
                return;

            _calculationPending = true;
        }

        // _takeOffId is read when the delayed task runs, not when it is queued, so a SetTakeOffId
        // in between changes which id is calculated.
        Task task = TaskHelpers.DelayedTask(() =>
            CalculateBackground(_takeOffId.GetValueOrDefault(), takeOffViewModel, globalDefines), null, 100);

        // ContinueWith runs the callback whether the task succeeded or faulted.
        if (onCompletion != null)
            task.ContinueWith(t => onCompletion.Invoke());
    }

    private void CalculateBackground(Guid takeOffId, TakeOffViewModel takeOffViewModel,
        IEnumerable<IGlobalDefineDataModel> globalDefines)
    {
        lock (_calculationMutex)
        {
            // Cleared before calculating, so a Calculate call made during this run queues one more
            // run instead of being ignored.
            lock (_calculationPendingMutex)
            {
                _calculationPending = false;
            }

            TakeOffCalculationContext context = CreateContext(takeOffId, takeOffViewModel, globalDefines);
            // Maps attribute id to name; ToDictionary throws if two attributes share an id.
            Dictionary<Guid, string> attributes =
                takeOffViewModel.Attributes.ToDictionary(k => k.Id, v => v.Name);

            _takeOffCalculator.Calculate(context, takeOffViewModel, takeOffViewModel, attributes);

            PopulateLineViewModels(takeOffViewModel);
        }

        // Published outside the calculation lock, after the line view models hold the new results.
        _clientEventBroker.PublishClientMessage(new TakeOffCalculationCompletedClientMessage(takeOffId));
    }

    private TakeOffCalculationContext CreateContext(Guid takeOffId, ITakeOffCalculationResult takeOff,
        IEnumerable<IGlobalDefineDataModel> globalDefines)
    {
        // Each run's context gets a fresh, empty list of project messages.
        return new TakeOffCalculationContext(takeOffId, string.Empty, GetGlobalVariables(globalDefines),
            takeOff.LineResults.Cast<ITakeOffLineCalculationResult>(), ProjectMessageSource, _lineFormulaExecutor,
            new List<ProjectMessage>());
    }

    private static void PopulateLineViewModels(TakeOffViewModel takeOff)
    {
        // Lines are matched to results by id; duplicate line ids throw here, and a result with no
        // matching line throws at the lookup below.
        Dictionary<Guid, TakeOffLineViewModel> lineViewModelsDictionary = takeOff.Items.ToDictionary(k => k.Id);

        foreach (ITakeOffLineCalculationResult lineResult in takeOff.LineResults)
        {
            TakeOffLineViewModel lineViewModel = lineViewModelsDictionary[lineResult.Id];
            // The referenced defines are reset before AddRange, so each run replaces the previous
            // list rather than adding to it.
            lineViewModel.ExecuteWithoutNotification(() =>
            {
                lineViewModel.Total = lineResult.Total;
                lineViewModel.CompiledFormula = lineResult.CompiledFormula;
                lineViewModel.FormulaError = lineResult.FormulaError;
                lineViewModel.ResetReferencedDefines();
                lineViewModel.ReferencedDefines.AddRange(lineResult.ReferencedDefines);
            });
        }
    }

    private static Variables GetGlobalVariables(IEnumerable<IGlobalDefineDataModel> globalDefines)
    {
        var globalVariables = new GlobalVariables();
        foreach (IGlobalDefineDataModel data in globalDefines)
        {
            globalVariables.SetValue(data.Name, data.Value, data.Description, data.Reference);
        }

        return new Variables(globalVariables);
    }

    public delegate TakeOffClientSideCalculator Factory(Guid lockScope);
}
