/*
 * Uppercases a set of resource names as a locked, reversible operation. ResourceNameChanger
 * proposes unique uppercase names, which the user reviews in a modal bulk-rename dialog. If the
 * dialog completes, the dialog's names are sent to the resource command service in one bulk
 * request. The undo operation returned swaps each resource's new and previous names. Cancelling
 * the dialog stops the operation without sending anything.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.BulkResourceRename;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// The base class takes the locks on IdsToLock around ExecuteWithLocks, using the lock scope
    /// passed in.
    /// </summary>
    public class UppercaseResourceNamesOperation : ReversibleResourceOperation
    {
        private readonly IResourceCommandService _resourceCommandService;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly BulkRenameResourcesViewModel.Factory _popupViewModelFactory;
        /// <summary>
        /// This maps resource ids to their current names, and its keys are also the ids that get
        /// locked.
        /// </summary>
        private readonly IDictionary<Guid, string> _currentResourceNamesById;

        private readonly UndoUppercaseResourceNamesOperation.Factory _revertUpperCaseResourceNameFactory;

        public delegate UppercaseResourceNamesOperation Factory(Guid lockScope, IDictionary<Guid, string> currentResourceNamesById);

        public UppercaseResourceNamesOperation(
            IResourceCommandService resourceCommandService,
            IModalDialogProvider modalDialogProvider,
            IResourceProvider resourceProvider,
            ILockManager lockManager,
            BulkRenameResourcesViewModel.Factory popupViewModelFactory,
            Guid lockScope,
            IDictionary<Guid, string> currentResourceNamesById,
            UndoUppercaseResourceNamesOperation.Factory revertUpperCaseResourceNameFactory) : base(resourceProvider, lockManager, lockScope)
        {
            _revertUpperCaseResourceNameFactory = revertUpperCaseResourceNameFactory;
            _resourceCommandService = resourceCommandService;
            _modalDialogProvider = modalDialogProvider;
            _popupViewModelFactory = popupViewModelFactory;
            _currentResourceNamesById = currentResourceNamesById;
        }

        /// <summary>
        /// The keys are copied to an array, so the lock set is fixed when it is read.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _currentResourceNamesById.Keys.ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var newNames = ResourceNameChanger.CreateUniqueUppercaseNamesInAlphabeticalOrder(_currentResourceNamesById);

            var popupViewModel = _popupViewModelFactory(newNames);
            _modalDialogProvider.ShowModal(popupViewModel);

            // When the dialog is not completed successfully, Stop is returned and no rename
            // request is made.
            if(!popupViewModel.CompletedSuccessfully)
                return Stop;

            var request = new BulkResourceRenameDto
            {
                NewResourceNamesById = popupViewModel.Resources.ToDictionary(k => k.ResourceId, v => v.NewName)
            };

            _resourceCommandService.BulkRenameResource(new BulkRenameResourceRequest
            {
                BulkRenameRequests = request
            });

            // The undo model reverses the rename: its NewName is the name before uppercasing and
            // its CurrentName is the name just applied.
            var revertResourceNames = popupViewModel.Resources.Select(r => new ResourceNameChangeModel
            {
                ResourceId = r.ResourceId,
                NewName = r.CurrentName,
                CurrentName = r.NewName
            });

            return _revertUpperCaseResourceNameFactory(LockScope, revertResourceNames);
        }
    }


    public class ResourceNameChanger
    {
        /// <summary>
        /// Names already equal to their uppercase form are processed first, then the rest in
        /// invariant-culture order. Each uppercased name is made unique against every name assigned
        /// so far, ignoring case. For example, with "PUMP", "pump" and "Pump", "PUMP" claims its
        /// name in the first pass, so the other two are the ones that ToUniqueString has to change.
        /// </summary>
        public static IDictionary<Guid, string> CreateUniqueUppercaseNamesInAlphabeticalOrder(IDictionary<Guid, string> currentResourceNamesById)
        {
            var result = new Dictionary<Guid, string>();
            //add the capitalised words before trying to uppercase them all to ensure that unique words are updated in alphabetical order

            var processedIds = new HashSet<Guid>();
            var filteredNewNames = new List<string>();

            // The filter keeps only names unchanged by ToUpper, which are the already-uppercase
            // ones, and sorts them by value.
            foreach(var kvp in currentResourceNamesById.Where(kvp => string.Equals(kvp.Value, kvp.Value.ToUpper(), StringComparison.InvariantCulture)).OrderBy(kvp => kvp.Value))
            {
                // Uniqueness is checked case-insensitively against filteredNewNames, which grows
                // with each assigned name, so order decides which resource keeps a contested name.
                var newName = kvp.Value.ToUpper().ToUniqueString(filteredNewNames, StringComparison.InvariantCultureIgnoreCase);

                result.Add(kvp.Key, newName);
                processedIds.Add(kvp.Key);
                filteredNewNames.Add(newName);
            }

            // The second pass covers every id not handled in the first, sorted with the
            // invariant-culture comparer.
            foreach (var kvp in currentResourceNamesById.Where(kvp => !processedIds.Contains(kvp.Key)).OrderBy(kvp => kvp.Value, StringComparer.InvariantCulture).ToDictionary(k => k.Key, v => v.Value))
            {
                var newName = kvp.Value.ToUpper().ToUniqueString(filteredNewNames, StringComparison.InvariantCultureIgnoreCase);

                result.Add(kvp.Key, newName);
                processedIds.Add(kvp.Key);
                filteredNewNames.Add(newName);
            }
    
            return result;
        }
    }
}
