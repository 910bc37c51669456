/*
 * Deletes one or more category folders in a single DeleteFolder call. A rejection turns the
 * server's reasons into the operation's error text and gives no undo. On success the undo is a
 * ReInsertCategoryFolderOperation built from the re-insert models and the undoable-operation id in
 * the response. The delete request itself carries no lock scope; the scope goes only to the undo
 * factory.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Removes category folders. When the server refuses, its reasons are the operation's error;
    /// otherwise undo re-inserts the folders from the models the server returned.
    /// </summary>
    public class RemoveCategoryFolderOperation : ReversibleOperationBase
    {
        public delegate RemoveCategoryFolderOperation Factory(Guid lockScope, Guid[] folderIds);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly ReInsertCategoryFolderOperation.Factory _reInsertCategoryFolderOperationFactory;
        private readonly Guid[] _folderIds;

        public RemoveCategoryFolderOperation(IResourceCommandService resourceCommandService,
            ReInsertCategoryFolderOperation.Factory reInsertCategoryFolderOperationFactory,
            Guid lockScope,
            Guid[] folderIds) : base(lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _reInsertCategoryFolderOperationFactory = reInsertCategoryFolderOperationFactory;
            // A null id array becomes empty, so ToList in OnExecute never runs on null and the
            // request holds an empty list.
            _folderIds = folderIds ?? Array.Empty<Guid>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _resourceCommandService.DeleteFolder(new DeleteFolderRequest
            {
                FolderIdsToDelete = _folderIds.ToList()
            });

            if (!response.Success)
            {
                // Each reason becomes one line of the error: for the reasons "in use" and "locked"
                // the text is "in use", a newline, then "locked".
                return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ReasonsWhyDeleteWasRejected));
            }

            // ReInsertModels is copied to an array before it reaches the factory, and the undo
            // also receives the UndoableOperationId.
            return new ReversibleOperationResult(_reInsertCategoryFolderOperationFactory(LockScope, response.ReInsertModels.ToArray(), response.UndoableOperationId));
        }
    }
}
