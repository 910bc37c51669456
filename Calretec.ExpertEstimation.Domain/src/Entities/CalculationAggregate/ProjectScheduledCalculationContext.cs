using System;
using System.Threading;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

/// <summary>
///     A Context that holds information about a Project-Scheduled Calculation
/// </summary>
public class ProjectScheduledCalculationContext : CalculationContext, IDisposable, IEntity, IIdentifiable
{
    /// <summary>
    /// Starts unsignalled. CancelTask blocks on it until CompleteTask sets it, which Dispose does.
    /// </summary>
    private readonly ManualResetEvent _completedEvent = new(false);

    private CancellationTokenSource _cancellationTokenSource;
    private bool _isDisposing;

    /// <summary>
    ///     Initialises a new instance of the <see cref="ProjectScheduledCalculationContext" /> class
    ///     with a the project Id.
    /// </summary>
    /// <param name="projectId">The Project ID</param>
    public ProjectScheduledCalculationContext(Guid projectId)
    {
        // Each context gets a fresh Id, even for the same project, so a replacement context can be
        // told apart from the one it replaces.
        Id = Guid.NewGuid();
        Initialise(projectId);
    }

    /// <summary>
    ///     Initialises a new instance of the <see cref="ProjectScheduledCalculationContext" /> class
    ///     with a the project Id.
    /// </summary>
    /// <param name="projectId">The Project ID</param>
    /// <param name="currentCalculationType">Gets the type of current calculation being performed</param>
    /// <param name="calculationStatus">The calculation status.</param>
    public ProjectScheduledCalculationContext(Guid projectId,
        ScheduledCalculationType currentCalculationType,
        CalculationStatus calculationStatus)
    {
        Id = Guid.NewGuid();
        Initialise(projectId, currentCalculationType, calculationStatus);
    }

    /// <summary>
    ///     Creates a new <see cref="ProjectScheduledCalculationContext" />.
    /// </summary>
    /// <param name="projectId">The ID of the project the scheduled calculation belongs to.</param>
    /// <param name="currentCalculationType">The scheduled calculation type.</param>
    /// <param name="calculationContext">The calculation context.</param>
    /// <param name="calculationStatus">The status of the calculation</param>
    public ProjectScheduledCalculationContext(
        Guid projectId,
        ScheduledCalculationType currentCalculationType,
        ICalculationContext calculationContext,
        CalculationStatus calculationStatus) : base(calculationContext)
    {
        Id = Guid.NewGuid();
        Initialise(projectId, currentCalculationType, calculationStatus);
    }

    /// <inheritdoc />
    public Guid Id { get; }

    /// <summary>
    ///     Gets the cancellation token of this task
    /// </summary>
    public CancellationToken CancellationToken { get; private set; }

    /// <summary>
    ///     Gets the type of current calculation being performed
    /// </summary>
    public ScheduledCalculationType CurrentCalculationType { get; private set; }

    /// <summary>
    ///     Gets the Project ID
    /// </summary>
    public Guid ProjectId { get; private set; }

    /// <summary>
    ///     Gets the Status of the calculation being performed.
    /// </summary>
    public CalculationStatus CalculationStatus { get; private set; }

    /// <summary>
    ///     Initialises the project, the <see cref="CurrentCalculationType" /> and the cancellation token.
    /// </summary>
    /// <param name="projectId">The Project ID</param>
    /// <param name="currentCalculationType">The current calculation type</param>
    /// <param name="calculationStatus">The calculation status.</param>
    private void Initialise(
        Guid projectId,
        ScheduledCalculationType currentCalculationType = ScheduledCalculationType.None,
        CalculationStatus calculationStatus = CalculationStatus.Pending)
    {
        // A new token source is created per context, so cancelling one calculation does not affect
        // another.
        _cancellationTokenSource = new CancellationTokenSource();
        ProjectId = projectId;
        CurrentCalculationType = currentCalculationType;
        CancellationToken = _cancellationTokenSource.Token;
        CalculationStatus = calculationStatus;
    }

    /// <summary>
    ///     Notifies listeners in lock that the task is complete.
    /// </summary>
    private void CompleteTask()
    {
        // Setting the event releases any thread blocked in CancelTask.
        Log.Verbose("[PSCC] - CompleteTask (Id: {Id})", Id);

        _completedEvent.Set();
    }

    /// <summary>
    ///     Cancels the task
    /// </summary>
    public void CancelTask(
        Guid? replacementContextId = null
    )
    {
        // The null-conditional covers Dispose having already cleared the source; the wait below
        // still runs afterwards.
        _cancellationTokenSource?.Cancel();

        //Wait for the completed event to be triggered (which will occur when the task has completed or cancelled)
        _completedEvent.WaitOneWithWaitAction(
            (waitCount, timeSpan) =>
            {
                // A replacement Id means another context is superseding this one; without one, the
                // wait belongs to a rescheduled calculation.
                if (replacementContextId != null)
                {
                    Log.Warning(
                        "[PSCC] - CancelTask - Waiting on Completed Event (Id: {Id}, Replacement Context Id: {ReplacementContextId} Iterations: {iterations}, Time Waiting: {TimeWaiting}, Disposing: {IsDisposing})",
                        Id, replacementContextId, waitCount, timeSpan, _isDisposing);
                }
                else
                {
                    Log.Warning(
                        "[PSCC] - CancelTask - Waiting on Completed Event - Rescheduled Calculation (Id: {Id}, Iterations: {iterations}, Time Waiting: {TimeWaiting}, Disposing: {IsDisposing})",
                        Id, waitCount, timeSpan, _isDisposing);
                }
            });
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // The event is signalled before anything is torn down, so a waiting CancelTask returns
        // before the event is closed.
        CompleteTask();
        // Logged by CancelTask's wait callback, so a stalled wait shows whether disposal had
        // begun.
        _isDisposing = true;
        Log.Verbose("[PSCC] - Dispose - Start (Id: {Id})", Id);

        _cancellationTokenSource.Dispose();
        // Cleared so that a later CancelTask skips cancelling instead of touching a disposed
        // source.
        _cancellationTokenSource = null;
        // Once closed, the event cannot be waited on; CancelTask after Dispose depends on
        // WaitOneWithWaitAction's handling of a closed handle.
        _completedEvent.Close();

        Log.Verbose("[PSCC] - Dispose - End (Id: {Id})", Id);
    }

    /// <summary>
    ///     Updates the calculation status
    /// </summary>
    /// <param name="calculationStatus">The calculation status</param>
    public void UpdateCalculationStatus(CalculationStatus calculationStatus)
    {
        CalculationStatus = calculationStatus;
    }
}
