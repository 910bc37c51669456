/*
 * Renames resources to the names in a list of name changes while those resources are locked, in
 * one BulkRenameResource call. Its undo is a new instance of this class built from the same
 * changes with the current and new names swapped. The chain can therefore go back and forth
 * without asking the server for the previous names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Renames resources back (undo of UppercaseResourceNamesOperation) while they are locked. Its
    /// own undo applies the same changes the other way round, without asking again.
    /// </summary>
    public class UndoUppercaseResourceNamesOperation : ReversibleResourceOperation
    {
        public delegate UndoUppercaseResourceNamesOperation Factory(Guid lockScope, IEnumerable<ResourceNameChangeModel> resourceNameChanges);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly Factory _undoFactory;
        private readonly ResourceNameChangeModel[] _resourceNameChanges;

        public UndoUppercaseResourceNamesOperation(IResourceCommandService resourceCommandService,
            IResourceProvider resourceProvider,
            ILockManager lockManager,
            Factory undoFactory,
            Guid lockScope,
            IEnumerable<ResourceNameChangeModel> resourceNameChanges) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _undoFactory = undoFactory;
            // Materialised once, so the lock set, the rename map and the swapped changes all come
            // from the same items.
            _resourceNameChanges = resourceNameChanges.ToArray();
        }

        /// <summary>
        /// One lock id per change; repeated resource ids are not merged here.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _resourceNameChanges.Select(r => r.ResourceId).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            _resourceCommandService.BulkRenameResource(new BulkRenameResourceRequest
            {
                BulkRenameRequests = new BulkResourceRenameDto
                {
                    NewResourceNamesById = _resourceNameChanges.ToDictionary(k => k.ResourceId, v => v.NewName)
                }
            });

            // A change with CurrentName "PUMP" and NewName "Pump" gives the undo CurrentName
            // "Pump" and NewName "PUMP". The Select is lazy; the undo's constructor materialises
            // it with ToArray.
            return _undoFactory(LockScope, _resourceNameChanges.Select(r => new ResourceNameChangeModel
            {
                ResourceId = r.ResourceId,
                NewName = r.CurrentName,
                CurrentName = r.NewName
            }));
        }
    }
}
