/*
 * Handles project attachment commands, such as adding, deleting and updating spreadsheets, syncing
 * spreadsheet defines and editing attachment settings. Each command takes the project id from
 * ICurrentContext and passes the request to the creation, deletion or update domain service inside
 * ExecuteWork. The two define-related commands work differently. They first copy the project's
 * current locks into the request, then run through ExecuteWorkWithALockOnAnAggregate with the
 * global define list repository, the client id and the request's GlobalDefinesVersion.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Locking;


namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ProjectAttachmentCommandService : CommandServiceBase, IProjectAttachmentCommandService
    {
        /// <summary>
        /// Every command scopes its work to _currentContext.ProjectId, and the lock-taking commands
        /// also use its ClientId.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IProjectAttachmentCreationDomainService _creationDomainService;
        private readonly IProjectAttachmentDeletionDomainService _deletionDomainService;
        /// <summary>
        /// This repository is never queried here; it is only passed as the aggregate source to
        /// ExecuteWorkWithALockOnAnAggregate.
        /// </summary>
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly IProjectAttachmentUpdateDomainService _updateService;

        public ProjectAttachmentCommandService(ICurrentContext currentContext,
            Func<IUnitOfWork> unitOfWorkFactory,
            IProjectAttachmentCreationDomainService creationDomainService,
            IProjectAttachmentDeletionDomainService deletionDomainService,
            IGlobalDefineListRepository globalDefineListRepository,
            ILockManager lockManager,
            IProjectAttachmentUpdateDomainService updateService) 
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _creationDomainService = creationDomainService;
            _deletionDomainService = deletionDomainService;
            _globalDefineListRepository = globalDefineListRepository;
            _updateService = updateService;
        }


        /// <summary>
        /// The domain service's response is returned as is, since ExecuteWork yields whatever the
        /// delegate returns.
        /// </summary>
        public AddSpreadsheetSaveResponse AddSpreadsheet(UploadSpreadsheetRequest newSpreadsheet)
        {
            return ExecuteWork(() => _creationDomainService.CreateSpreadsheet(_currentContext.ProjectId, newSpreadsheet));
        }

        public DeleteSpreadsheetsResponse DeleteSpreadsheets(DeleteSpreadsheetsRequest request)
        {
            return ExecuteWork(() => _deletionDomainService.DeleteSpreadsheets(_currentContext.ProjectId, request));
        }

        public UpdateSpreadsheetSaveResponse UpdateSpreadsheet(UpdateSpreadsheetRequest updateRequest)
        {
            return ExecuteWork(() => _updateService.UpdateSpreadsheet(_currentContext.ProjectId, updateRequest));
        }

        public SyncSpreadsheetDefinesResponse SyncSpreadsheetDefines(SyncSpreadsheetDefinesRequest request)
        {
            // ToList fixes the lock list at this moment, before the aggregate lock is requested,
            // so the domain service sees the locks as they stood when the call arrived.
            request.ProjectLocks = LockManager.GetLocksForProject(_currentContext.ProjectId).ToList();
            // The project id is passed twice, once as the project and once as the id of the global
            // define list aggregate. The client's GlobalDefinesVersion goes along with it so the
            // helper can compare it with the stored aggregate.
            return ExecuteWorkWithALockOnAnAggregate(_currentContext.ProjectId, _currentContext.ClientId,  
                _globalDefineListRepository, _currentContext.ProjectId, request.GlobalDefinesVersion, () => _updateService.SyncSpreadsheetDefines(_currentContext.ProjectId, request));
        }

        public CreateLinkedGlobalDefinesFromSpreadsheetDefinesResponse CreateLinkedGlobalDefinesFromSpreadsheetDefines(CreateLinkedGlobalDefinesFromSpreadsheetDefinesRequest request)
        {
            // Same pattern as SyncSpreadsheetDefines: snapshot the project locks into the request,
            // then run the update under a lock on the global define list.
            request.ProjectLocks = LockManager.GetLocksForProject(_currentContext.ProjectId).ToList();
            return ExecuteWorkWithALockOnAnAggregate(_currentContext.ProjectId, _currentContext.ClientId,
                _globalDefineListRepository, _currentContext.ProjectId, request.GlobalDefinesVersion,
                () => _updateService.CreateLinkedGlobalDefinesFromSpreadsheetDefines(_currentContext.ProjectId, request));
        }

        public UpdateAttachmentCommentsResponse UpdateAttachmentComments(UpdateAttachmentCommentsRequest request)
        {
            return ExecuteWork(() => _updateService.UpdateAttachmentComments(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// The request type refers to showing numeric named cells, while the method and the domain
        /// call refer to importing only numeric named cells. Both go to
        /// UpdateAttachmentImportNumericNamedCellsOnly.
        /// </summary>
        public UpdateAttachmentUpdateImportNumericNamedCellsOnlyResponse UpdateAttachmentUpdateImportNumericNamedCellsOnly(UpdateAttachmentShowNumericNamedCellsRequest request)
        {
            return ExecuteWork(() => _updateService.UpdateAttachmentImportNumericNamedCellsOnly(_currentContext.ProjectId, request));
        }
    }
}
