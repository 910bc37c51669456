/*
 * Reinserts resource category folders from stored reinsert models as a reversible operation.
 * OnExecute sends all models in one ReInsertFolders request, along with an optional undoable
 * operation id. It then returns a remove operation built from the ids of the same models, under
 * the same lock scope.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class ReInsertCategoryFolderOperation : ReversibleOperationBase
    {
        public delegate ReInsertCategoryFolderOperation Factory(
            Guid lockScope,
            ResourceFolderReInsertModel[] reInsertModels,
            Guid? undoableOperationId);

        private readonly ResourceFolderReInsertModel[] _reInsertModels;
        /// <summary>
        /// Nullable; when null the request is sent without an undoable operation id.
        /// </summary>
        private readonly Guid? _undoableOperationId;
        private readonly RemoveCategoryFolderOperation.Factory _removeCategoryOperationFactory;
        private readonly IResourceCommandService _resourceCommandService;

        public ReInsertCategoryFolderOperation(
            Guid lockScope, 
            ResourceFolderReInsertModel[] reInsertModels,
            Guid? undoableOperationId,
            RemoveCategoryFolderOperation.Factory removeCategoryOperationFactory,
            IResourceCommandService resourceCommandService) : base(lockScope)
        {
            _reInsertModels = reInsertModels;
            _undoableOperationId = undoableOperationId;
            _removeCategoryOperationFactory = removeCategoryOperationFactory;
            _resourceCommandService = resourceCommandService;
        }

        /// <summary>
        /// The remove operation is built only after ReInsertFolders returns. It uses the model ids
        /// as given, so those folders are what the reverse step targets.
        /// </summary>
        public override ReversibleOperationResult OnExecute()
        {
            _resourceCommandService.ReInsertFolders(new ReInsertFoldersRequest
            {
                ReInsertModels = _reInsertModels.ToList(),
                UndoableOperationId = _undoableOperationId
            });
            // One id per model, in model order; duplicates in the models are passed on unchanged.
            return new ReversibleOperationResult(_removeCategoryOperationFactory(
                LockScope,
                _reInsertModels.Select(r => r.Id).ToArray()));
        }
    }
}
