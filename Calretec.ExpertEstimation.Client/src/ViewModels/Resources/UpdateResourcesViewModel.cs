/*
 * Lets the user pick another project, fetch the resources it shares with the current project, and
 * paste them into the current project. Choosing a project clears any earlier result. Calculate
 * checks access to the chosen project, asks the resource query service for the common resources
 * and keeps them. Update uppercases names when the project requires it, resolves conflicts,
 * rewrites the referenced resource ids, updates currencies and runs one paste operation on the
 * handler for the lock scope given at construction. CanCalculate and CanUpdate follow the
 * selection, the calculation flag and the stored result, so the calls must go select, Calculate,
 * then Update.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectLookUp;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Dialog that updates the project's resources from another project on the server: Calculate
    /// reads the resources both projects have in common (after the access check of the other
    /// project); Update resolves their conflicts with the local resources and pastes the chosen
    /// ones as one undoable operation of the screen that opened it (parameter lockScope).
    /// </summary>
    public class UpdateResourcesViewModel : PopupViewModel
    {
        public delegate UpdateResourcesViewModel Factory(Guid lockScope);

        private readonly IProjectAccessCheck _projectAccessCheck;
        private readonly IResourceQueryService _resourceQueryService;
        private readonly IAllResourceConflictResolutionProcessor _conflictResolutionProcessor;
        private readonly PasteResourcesOperation.Factory _pasteOperationFactory;
        private readonly ICurrencyProvider _currencyProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        /// <summary>
        /// The lock scope from the factory. Both the paste operation and the handler request use
        /// it, so the paste runs on that scope's handler.
        /// </summary>
        private readonly Guid _targetLockScope;
        private Guid? _selectedProjectId;
        private bool _isCalculating;
        /// <summary>
        /// Holds the result of the last successful Calculate. It is null until then and cleared
        /// whenever the selection changes, so Update only pastes resources fetched for the project
        /// currently selected.
        /// </summary>
        private ResourceScheduleClipboardModel _commonResources;

        public UpdateResourcesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProjectsProvider projectsProvider, ICurrentProject currentProject, IProjectAccessCheck projectAccessCheck,
            IResourceQueryService resourceQueryService, IAllResourceConflictResolutionProcessor conflictResolutionProcessor,
            PasteResourcesOperation.Factory pasteOperationFactory, ICurrencyProvider currencyProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider, Guid lockScope)
            : base(clientEventBroker, securityProvider)
        {
            _projectAccessCheck = projectAccessCheck;
            _resourceQueryService = resourceQueryService;
            _conflictResolutionProcessor = conflictResolutionProcessor;
            _pasteOperationFactory = pasteOperationFactory;
            _currencyProvider = currencyProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _targetLockScope = lockScope;

            // Folders are keyed by id so each project finds its folder in a single lookup;
            // ToDictionary throws if two folders share an id. A project whose folder id is not
            // among them gets a null folder and a null folder name.
            var folders = projectsProvider.GetFolders().ToDictionary(f => f.Id);
            // The current project is left out of the list and the others are sorted by name.
            Projects.AddRange(projectsProvider.GetProjects()
                .Where(p => p.Id != currentProject.Id)
                .OrderBy(p => p.Name)
                .Select(p => new ProjectLookUpItemViewModel(p, folders.TryGetValue(p.FolderId, out var folder) ? folder : null, folder?.Name)));

            SetDisplayName("Update Resources");
            IsReady = true;
        }

        /// <summary>
        /// The other projects of the server (the lookup's items).
        /// </summary>
        public BindableCollection<ProjectLookUpItemViewModel> Projects { get; } = new BindableCollection<ProjectLookUpItemViewModel>();

        public Guid? SelectedProjectId
        {
            get => _selectedProjectId;
            set
            {
                _selectedProjectId = value;
                // A new selection drops the previous result, so CommonResourceCount falls to 0 and
                // Update stays disabled until Calculate runs again.
                _commonResources = null;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanCalculate));
                NotifyOfPropertyChange(nameof(CanUpdate));
                NotifyOfPropertyChange(nameof(CommonResourceCount));
            }
        }

        public bool IsCalculating
        {
            get => _isCalculating;
            private set
            {
                // Both Can properties read this flag, so their notifications are raised with it to
                // disable Calculate and Update while a request is running.
                _isCalculating = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanCalculate));
                NotifyOfPropertyChange(nameof(CanUpdate));
            }
        }

        /// <summary>
        /// How many resources the chosen project has in common with this one (after Calculate).
        /// </summary>
        public int CommonResourceCount => _commonResources?.ResourceScheduleDetails?.Resources?.Count() ?? 0;

        public bool CanCalculate => SelectedProjectId.HasValue && !IsCalculating;

        /// <summary>
        /// Update needs at least one common resource from the last Calculate and no calculation
        /// running.
        /// </summary>
        public bool CanUpdate => CommonResourceCount > 0 && !IsCalculating;

        public void Calculate()
        {
            // Returns without doing anything when nothing is selected, a calculation is already
            // running, or the access check fails. The payload from the access check goes with the
            // request, or an empty array when it has none.
            if (!CanCalculate || !_projectAccessCheck.TryAccessCheckExternal(SelectedProjectId.Value, true, out var access))
            {
                return;
            }

            // Set before the request so that both commands are disabled for its duration. The
            // finally block clears it on every path, including the early return on failure and any
            // exception.
            IsCalculating = true;
            try
            {
                var response = _resourceQueryService.GetCommonResourcesFromExternalProject(new GetCommonResourcesFromExternalProjectRequest
                {
                    ExternalProjectId = SelectedProjectId.Value,
                    AccessPayload = access.AccessPayload ?? Array.Empty<byte>()
                });

                // On failure the server's error messages are shown one per line, and the stored
                // result is left as it was.
                if (!response.Success)
                {
                    Alert.OfError(DisplayName, string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
                    return;
                }

                _commonResources = response.ResourceClipboardModel;
                // A successful result with no common resources is still stored. Its count of 0
                // keeps Update disabled, and the user is told why.
                if (CommonResourceCount == 0)
                {
                    Alert.OfInformation(DisplayName, "The selected project has no resources in common with this project.");
                }
            }
            finally
            {
                IsCalculating = false;
                // Raised here because CommonResourceCount is computed from the stored result and
                // has no setter of its own to raise a notification.
                NotifyOfPropertyChange(nameof(CommonResourceCount));
            }
        }

        /// <summary>
        /// Pastes the common resources over the local ones as the conflict resolution decides, as
        /// the resource paste does; closes when pasted.
        /// </summary>
        public void Update()
        {
            if (!CanUpdate)
            {
                return;
            }

            var resourceSchedule = _commonResources;
            // Uppercasing comes before conflict resolution, so the processor receives the names in
            // the form they will be pasted.
            if (_currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                ResourceClipboardDataUpdater.ResourceClipboardModelNamesToUpper(resourceSchedule.ResourceScheduleDetails.Resources);
            }

            var conflictResults = _conflictResolutionProcessor.ResolveAnyConflicts(resourceSchedule);
            // Returns with the dialog still open when the processor returns null or a result whose
            // HasConflicts is false. Only a result with HasConflicts true goes on to the paste.
            if (conflictResults is not { HasConflicts: true })
            {
                return;
            }

            // Code sets are pasted only when the resolution asks to include code set allocations
            // and the schedule carries code set details. Otherwise an empty array is passed to the
            // operation.
            var codeSetPasteRequests = conflictResults.IncludeCodeSetAllocations && resourceSchedule.CodeScheduleDetails != null
                ? resourceSchedule.CodeScheduleDetails.CodeSets.Select(cs => new CodeSetPasteRequest { CodeSet = cs }).ToArray()
                : Array.Empty<CodeSetPasteRequest>();

            // Rewrites the resource ids that the clipboard model refers to from the resolution
            // results, and does this before the paste operation is built from them.
            ClipboardItemResourceIdReplacer.UpdateClipboardModelReferencedResourceIds(resourceSchedule, conflictResults);
            if (conflictResults.Currencies.Any())
            {
                _currencyProvider.UpdatePastedCurrencies(conflictResults.Currencies);
            }

            // The operation is built first. A handler for the same lock scope is then requested
            // through the broker and the operation is executed on it, and only after that does the
            // dialog close accepted.
            var pasteOperation = _pasteOperationFactory.Invoke(_targetLockScope, conflictResults.Resources, conflictResults.Globals.ToArray(),
                conflictResults.Templates.ToArray(), conflictResults.TakeOffs.ToArray(), codeSetPasteRequests, conflictResults.CarbonProfiles);

            var operationRequest = new OperationHandlerClientRequest(_targetLockScope);
            ClientEventBroker.PublishClientRequest(operationRequest);
            operationRequest.OperationHandler.Execute(pasteOperation);
            TryClose(true);
        }

        public void Cancel() => TryClose(false);
    }
}
