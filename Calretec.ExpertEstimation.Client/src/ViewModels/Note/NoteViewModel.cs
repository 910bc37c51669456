/*
 * Drives the project notes editor: it loads the note bytes and lock id, hands the bytes to the
 * view through NoteLoadedViewClientMessage, and answers requests to start or stop editing, to
 * check a note's size and to save it. Editing is tied to a record lock through
 * IViewModelLockBehaviour. A lock must be taken before IsEditing turns on, and it is released when
 * leaving edit mode or closing. Subclasses supply loading, lock lookup and saving;
 * ProjectNoteViewModel implements these with project information services and reloads on outside
 * changes while not editing.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Note;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Note;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.Note.Actions;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectNotes;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using IResult = Caliburn.Micro.IResult;
namespace Calretec.ExpertEstimation.Client.ViewModels.Note;
using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;

public abstract class NoteViewModel : ViewModel, IAmASingleInstance, ISaveInTheCloseRoutine, IHaveActivationContext, IHandle<ChangeIsEditingClientRequest>, IHandle<SaveNoteClientRequest>, IHandle<CanSaveNoteClientRequest>
{
    private bool _isEditing;
    private bool _closeRoutineStartedExecution;
    private bool _isDirty;
    private readonly IViewModelLockBehaviour _viewModelLockBehaviour;
    private readonly IActivationContextExecuter _activationContextExecuter;

    public IActivationContext ActivationContext { get; }

    protected NoteViewModel(IClientEventBroker clientEventBroker, IViewModelLockBehaviour viewModelLockBehaviour, string displayName, ISecurityProvider securityProvider, IActivationContextExecuter activationContextExecuter, IActivationContext activationContext)
        : base(clientEventBroker, securityProvider)
    {
        ActivationContext = activationContext;
        _viewModelLockBehaviour = viewModelLockBehaviour;
        _activationContextExecuter = activationContextExecuter;
        // Gives the executer this view model's LockScope, which every request and message
        // published in this class also carries.
        _activationContextExecuter.SetLockScope(LockScope);
        DisplayName = displayName;
    }

    public bool CloseRoutineStartedExecution
    {
        get => _closeRoutineStartedExecution;
        set
        {
            if (Equals(_closeRoutineStartedExecution, value))
            {
                return;
            }
            _closeRoutineStartedExecution = value;
            NotifyOfPropertyChange(() => CloseRoutineStartedExecution);
        }
    }

    public bool IsDirty
    {
        get => _isDirty;
        private set
        {
            if (Equals(_isDirty, value))
            {
                return;
            }
            _isDirty = value;
            NotifyOfPropertyChange(() => IsDirty);
        }
    }

    /// <summary>
    /// Turning editing on or off publishes IsEditingChangedClientMessage and sets IsDirty to the
    /// same value. Entering edit mode therefore marks the note dirty and leaving it clears the
    /// flag; an unchanged value does nothing.
    /// </summary>
    public bool IsEditing
    {
        get => _isEditing;
        set
        {
            if (Equals(_isEditing, value))
            {
                return;
            }
            _isEditing = value;
            NotifyOfPropertyChange(() => IsEditing);
            ClientEventBroker.PublishClientMessage(new IsEditingChangedClientMessage(LockScope, _isEditing));
            IsDirty = value;
        }
    }

    /// <summary>
    /// Loads the note in the background. Only on success is the lock behaviour attached and the
    /// view marked ready, so a failed load leaves both undone.
    /// </summary>
    public override IEnumerable<IResult> Initialize()
    {
        yield return AsyncTask.For(UpdateNote, true).OnSuccess(() =>
        {
            _viewModelLockBehaviour.Attach(this);
            IsReady = true;
        }).WithBusyMessage("Loading Note");
    }

    /// <summary>
    /// Reads the note and its lock id, stores the id in LockRecordId, then publishes the bytes for
    /// the view to display. It is reused after going online and on outside content changes.
    /// </summary>
    protected void UpdateNote()
    {
        byte[] notes = LoadNote();
        LockRecordId = LoadNoteLock();
        ClientEventBroker.PublishClientMessage(new NoteLoadedViewClientMessage(LockScope, notes));
    }

    /// <summary>
    /// Prompts only while editing; outside edit mode the routine yields nothing and closing
    /// proceeds.
    /// </summary>
    public override IEnumerable<IResult> GetCloseRoutine()
    {
        if (!IsEditing)
        {
            yield break;
        }

        ShowMessageBox messageBoxResult;
        // Without the save privilege the box offers only OK or Cancel, so there is no Yes, and OK
        // goes straight to unlocking without saving.
        if (PrivilegeResultDisallowed)
        {
            messageBoxResult = Show.MessageBox(Resources.SaveChangesDisallowed, Resources.ProjectNotes, MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.OK);
        }
        else
        {
            messageBoxResult = Show.MessageBox(Resources.SaveChangesQuestionForNotes, Resources.ProjectNotes, MessageBoxButton.YesNoCancel, MessageBoxImage.None, MessageBoxResult.Yes);
        }

        // Yielding the box shows it; its Result is read only after the coroutine resumes.
        yield return messageBoxResult;
        CloseRoutineStartedExecution = true;

        if (messageBoxResult.Result == MessageBoxResult.Cancel)
        {
            yield return Stop.Now();
        }
        if (messageBoxResult.Result == MessageBoxResult.Yes)
        {
            // A missing SaveAction counts as a failed save, as does a failed size check inside
            // DoSave; either one stops the close.
            var saveSuccessful = GetAction<SaveAction>()?.DoSave() ?? false;
            if (!saveSuccessful)
            {
                yield return Stop.Now();
            }
        }
        // Reached after No, OK, or a successful save, releasing the lock before the view closes.
        _viewModelLockBehaviour.Unlock();
    }

    /// <summary>
    /// While editing, the lock is refreshed and retaken. If it is regained, the local text is kept;
    /// if not, editing ends and the stored note is reloaded. Only the non-editing path returns
    /// Success, and both editing outcomes return a warning.
    /// </summary>
    public override OnlineResult GoOnline()
    {
        var result = OnlineResult.Success;
        if (IsEditing)
        {
            _viewModelLockBehaviour.Refresh();
            var acquiredLock = _viewModelLockBehaviour.Lock();
            // IsEditing is assigned through the UI thread and becomes false when the lock could
            // not be taken.
            Execute.OnUIThread(() => IsEditing = acquiredLock);
            if (!acquiredLock)
            {
                UpdateNote();
                result = new OnlineResult(OnlineResultStatus.Warning,
                   $"Could not lock Project Note. It is currently locked by {LockedBy}.");
            }
            else
            {
                result = new OnlineResult(OnlineResultStatus.Warning, $"Project Note may have changed.");
            }
        }
        else
        {
            UpdateNote();
        }
        IsOffline = false;
        return result;
    }

    /// <summary>
    /// Marks the request handled before any branch runs, so a refused lock still counts as handled.
    /// </summary>
    public void Handle(ChangeIsEditingClientRequest message)
    {
        message.IsHandled = true;
        // After a simple save, the lock is released and the stored note is reloaded and
        // republished to the view.
        if (message.Reason == ChangeIsEditingReason.UserAskedToSimpleSave)
        {
            _viewModelLockBehaviour.Unlock();
            ClientEventBroker.PublishClientMessage(new NoteLoadedViewClientMessage(LockScope, LoadNote()));
        }
        else if (message.Reason == ChangeIsEditingReason.UserIsMakingChanges)
        {
            // If the lock cannot be taken, an error is shown and the method returns before
            // IsEditing changes, so editing does not start.
            if (!_viewModelLockBehaviour.Lock())
            {
                Alert.OfError(Resources.ProjectNotes, Resources.ProjectNoteLockedError);
                return;
            }
            else
            {
                IsDirty = true;
            }
        }
        else
        {
            _viewModelLockBehaviour.Unlock();
        }
        // Only the UserIsMakingChanges reason leaves the model editing; every other reason,
        // including the simple save, turns editing off.
        IsEditing = message.Reason == ChangeIsEditingReason.UserIsMakingChanges;
    }

    /// <summary>
    /// Asks the view for the current note bytes and sends them to SaveNote. The request is marked
    /// successful and the note clean only when the response's UpdateProjectNotes is true; IsEditing
    /// is left unchanged either way.
    /// </summary>
    public void Handle(SaveNoteClientRequest message)
    {
        var notesRequest = new GetNoteForSaveClientRequest(LockScope);
        ClientEventBroker.PublishClientRequest(notesRequest, true);
        var updateNotesResponse = SaveNote(new UpdateProjectNotesRequest()
        {
            ProjectNotes = notesRequest.Note
        });
        if (updateNotesResponse.UpdateProjectNotes)
        {
            message.Successful = true;
            IsDirty = false;
        }
        message.IsHandled = true;
    }

    /// <summary>
    /// Rejects notes larger than 10240 bytes, which the user is told is a 10 KB limit; a note of
    /// exactly 10240 bytes is allowed.
    /// </summary>
    public void Handle(CanSaveNoteClientRequest message)
    {
        message.IsHandled = true;
        var noteRequest = new GetNoteForSaveClientRequest(LockScope);
        ClientEventBroker.PublishClientRequest(noteRequest, true);
        var noteSize = noteRequest.Note.Length;

        if (noteSize > 10240)
        {
            message.CanSave = false;
            // Converts the current size to KB with two decimals; for example, a 15360-byte note
            // gives 15360 / 1024 = 15.00.
            var maxSizeInKb = decimal.Round((decimal) noteSize / 1024m, 2);
            message.FailedReason = string.Format(Resources.MaximumNoteSizePassedFormattedString, 10, maxSizeInKb);
            return;
        }

        message.CanSave = true;
    }

    /// <summary>
    /// Subclasses provide the raw note bytes, the lock record id, and the service call that
    /// persists an update.
    /// </summary>
    public abstract byte[] LoadNote();
    public abstract Guid LoadNoteLock();
    public abstract UpdateProjectNotesResponse SaveNote(UpdateProjectNotesRequest noteRequest);
}

/// <summary>
/// The ViewId matches the RibbonOwnerViewId on the note ribbon actions, which ties them to this
/// view; the view itself is resolved from the base NoteViewModel type.
/// </summary>
[Attributes.MinimumProductEdition(FeatureToggling.Editions.Elite)]
[ViewId("4EB026F7-54C3-48F2-B961-3354F4C123A9")]
[UseView(typeof(NoteViewModel))]
[Attributes.Privilege(typeof(EditProjectNotesPrivilege))]
public class ProjectNoteViewModel : NoteViewModel, IHaveSearchArea, IHandle<ProjectNoteContentChangedClientMessage>
{
    private readonly IProjectInformationCommandService _projectInformationCommandService;
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
    private readonly IProjectInformationQueryService _projectInformationQueryService;
    public ProjectNoteViewModel(IClientEventBroker clientEventBroker,
        IViewModelLockBehaviour viewModelLockBehaviour,
        IProjectInformationCommandService projectInformationCommandService,
        ICurrentProjectInformationProvider currentProjectInformationProvider,
        IProjectInformationQueryService projectInformationQueryService,
        ISecurityProvider securityProvider, IActivationContextExecuter activationContextExecuter, IActivationContext activationContext = null) : 
        base(clientEventBroker, viewModelLockBehaviour, Resources.ProjectNotes, securityProvider, activationContextExecuter, activationContext)
    {
        _projectInformationCommandService = projectInformationCommandService;
        _currentProjectInformationProvider = currentProjectInformationProvider;
        _projectInformationQueryService = projectInformationQueryService;
    }

    public SearchArea WindowSearchArea => SearchArea.ProjectNotes;

    public override byte[] LoadNote()
    {
        return _currentProjectInformationProvider.ProjectNote;
    }

    public override Guid LoadNoteLock()
    {
        // The request carries no fields; the returned lock id is what the base stores in
        // LockRecordId.
        var noteLockIdRequest = new Dtos.ProjectInformation.Query.GetProjectNoteLockIdRequest();
        return _projectInformationQueryService.GetProjectNoteLockId(noteLockIdRequest).LockId;
    }

    public override UpdateProjectNotesResponse SaveNote(UpdateProjectNotesRequest noteRequest)
    {
        return _projectInformationCommandService.UpdateProjectNotes(noteRequest);
    }

    /// <summary>
    /// Outside changes to the note are reloaded only when not editing, so this handler never
    /// overwrites edits in progress.
    /// </summary>
    public void Handle(ProjectNoteContentChangedClientMessage message)
    {
        if (!IsEditing)
        {
            UpdateNote();
        }
    }
}
