/*
 * Exposes four spreadsheet-link commands: substituting spreadsheets, substituting named cells,
 * substituting spreadsheets on chosen elements, and syncing elements linked to spreadsheets. Each
 * one follows the same path. It reads the current project's locks from the lock manager and stores
 * them on the incoming request. It then wraps the request with the current context and runs the
 * domain-service call through the base class's ExecuteWork.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution;
using Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public partial class SpreadsheetLinksCommandService : CommandServiceBase, ISpreadsheetLinksCommandService
    {
        /// <summary>
        /// Supplies the ProjectId used for every lock lookup and travels with each request into the
        /// domain services.
        /// </summary>
        private readonly ICurrentContext _currentContext;

        /// <summary>
        /// The unit-of-work factory and lock manager go to the base class. The two domain services
        /// are kept for the command methods below.
        /// </summary>
        public SpreadsheetLinksCommandService(Func<IUnitOfWork> unitOfWorkFactory, 
                                              ILockManager lockManager, 
                                              ICurrentContext currentContext, 
                                              ISpreadsheetLinkUpdateDomainService spreadsheetLinkUpdateDomainService,
                                              ISyncSpreadsheetLinksUpdateDomainService syncSpreadsheetLinksUpdateDomainService) :
            base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _spreadsheetLinkUpdateDomainService = spreadsheetLinkUpdateDomainService;
            _syncSpreadsheetLinksUpdateDomainService = syncSpreadsheetLinksUpdateDomainService;
        }

        public SubstituteSpreadsheetResponse SubstituteSpreadsheets(SubstituteSpreadsheetRequest request)
        {
            // The locks are read and materialized with ToList before ExecuteWork runs, so the
            // domain service gets a fixed list taken at call time. Any ProjectLocks the caller set
            // on the request are overwritten.
            request.ProjectLocks = LockManager.GetLocksForProject(_currentContext.ProjectId).ToList();
            
            return ExecuteWork(()=>_spreadsheetLinkUpdateDomainService.SubstituteSpreadsheets(new RequestBase<SubstituteSpreadsheetRequest>(request, _currentContext)));
        }

        public SubstituteSpreadsheetResponse SubstituteNamedCells(SubstituteNamedCellsRequest request)
        {
            request.ProjectLocks = LockManager.GetLocksForProject(_currentContext.ProjectId).ToList();

            // Same steps as SubstituteSpreadsheets, but the domain call targets named cells.
            return ExecuteWork(()=>_spreadsheetLinkUpdateDomainService.SubstituteNamedCells(new RequestBase<SubstituteNamedCellsRequest>(request, _currentContext)));
        } 
        
        public SubstituteSpreadsheetResponse SubstituteSpreadsheetLinksForSpecificElements(SubstituteSpreadsheetsForSpecificElementsRequest request)
        {
            request.ProjectLocks = LockManager.GetLocksForProject(_currentContext.ProjectId).ToList();

            // The domain method name differs from this endpoint's; it handles only the elements
            // given in the request.
            return ExecuteWork(()=>_spreadsheetLinkUpdateDomainService.SubstituteSpreadsheetOnSpecificElements(new RequestBase<SubstituteSpreadsheetsForSpecificElementsRequest>(request, _currentContext)));
        }

        public SyncElementsLinkedToSpreadsheetsResponse SyncElementsLinkedToSpreadsheets(SyncElementsLinkedToSpreadsheetsRequest request)
        {
            request.ProjectLocks = LockManager.GetLocksForProject(_currentContext.ProjectId).ToList();

            // Syncing goes through the separate sync domain service, not the substitution one.
            return ExecuteWork(() => _syncSpreadsheetLinksUpdateDomainService.SyncElementsLinkedToSpreadsheets(new RequestBase<SyncElementsLinkedToSpreadsheetsRequest>(request, _currentContext)));
        }
    }
}
