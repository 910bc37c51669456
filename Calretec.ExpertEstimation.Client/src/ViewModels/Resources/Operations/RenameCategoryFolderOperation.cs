/*
 * Renames one category folder through UpdateResourceFolderName. On rejection the server's error
 * messages become the operation's error and there is no undo. On success the undo is another
 * instance of this class, made by its own Factory, which sets the name the server reports as the
 * old one. That undo's response in turn reports the name it replaced, so undo and redo keep
 * alternating between the two names.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Renames a category folder. When the server refuses, its reasons are the operation's error;
    /// otherwise undo gives the folder back the name the server had.
    /// </summary>
    public class RenameCategoryFolderOperation : ReversibleOperationBase
    {
        public delegate RenameCategoryFolderOperation Factory(Guid lockScope, Guid folderId, string newName);

        private readonly IResourceCommandService _resourceCommandService;
        /// <summary>
        /// Factory of this same class, used to build the opposite rename.
        /// </summary>
        private readonly Factory _undoFactory;
        private readonly Guid _folderId;
        private readonly string _newName;

        public RenameCategoryFolderOperation(IResourceCommandService resourceCommandService, Factory undoFactory,
            Guid lockScope, Guid folderId, string newName) : base(lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _undoFactory = undoFactory;
            _folderId = folderId;
            _newName = newName;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _resourceCommandService.UpdateResourceFolderName(new UpdateResourceFolderNameRequest
            {
                FolderId = _folderId,
                NewName = _newName
            });

            if (!response.Success)
            {
                // Only the ErrorMessage text of each entry is kept, one per line.
                return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
            }

            // OldName comes from the response rather than from anything stored here, so the undo
            // restores the name the server actually replaced.
            return new ReversibleOperationResult(_undoFactory(LockScope, _folderId, response.OldName));
        }
    }
}
