/*
 * Handles the command operations for global defines (save, paste, substitute and rename) by
 * passing each request to a domain service inside work run by the command base class. Every method
 * takes the project and client from the current context, not from the request. Save and paste go
 * through ExecuteWorkWithALockOnAnAggregate, which also receives the list repository, the list's
 * id and its version. Substitute and rename go through plain ExecuteWork and instead pass the
 * project's current locks to the domain service.
 */
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using System;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class GlobalDefineCommandService : CommandServiceBase, IGlobalDefineCommandService
    {
        /// <summary>
        /// Supplies the ProjectId and ClientId that every method uses.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IGlobalDefinesUpdateDomainService _globalDefinesUpdateDomainService;
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly IGlobalDefineSubstitutionDomainService _globalDefineSubstitutionDomainService;

        public GlobalDefineCommandService(
            Func<IUnitOfWork> unitOfWorkFactory,
            ICurrentContext currentContext,
            IGlobalDefinesUpdateDomainService globalDefinesUpdateDomainService,
            IGlobalDefineListRepository globalDefineListRepository,
            IGlobalDefineSubstitutionDomainService globalDefineSubstitutionDomainService,
            ILockManager lockManager) : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _globalDefinesUpdateDomainService = globalDefinesUpdateDomainService;
            _globalDefineListRepository = globalDefineListRepository;
            _globalDefineSubstitutionDomainService = globalDefineSubstitutionDomainService;
        }

        /// <summary>
        /// The arguments are built before the base call, so GlobalDefineList.GlobalDefineListId and
        /// Version are read at once, and a null GlobalDefineList throws NullReferenceException
        /// before any work starts. The project's locks are read inside the delegate, so they
        /// reflect the moment the work runs rather than method entry. The locks, the list and the
        /// quantity updates (copied to an array) all go to Update.
        /// </summary>
        public SaveResponse SaveGlobalDefines(SaveGlobalDefinesRequest request)
        {
            return ExecuteWorkWithALockOnAnAggregate<GlobalDefines, SaveResponse>(
                _currentContext.ProjectId,
                _currentContext.ClientId,
                _globalDefineListRepository,
                request.GlobalDefineList.GlobalDefineListId,
                request.GlobalDefineList.Version,
                () => _globalDefinesUpdateDomainService.Update(
                    _currentContext.ProjectId,
                    request.GlobalDefineList,
                    LockManager.GetLocksForProject(_currentContext.ProjectId),
                    request.UpdateQuantityRequests.ToArray()
                )
            );
        }

        /// <summary>
        /// Unlike save, the list id and version come as separate request fields, and Paste gets no
        /// locks. Only the paste requests, copied to an array, reach the domain service.
        /// </summary>
        public PasteGlobalDefinesResponse PasteGlobalDefines(PasteGlobalDefinesRequest request)
        {
            return ExecuteWorkWithALockOnAnAggregate<GlobalDefines, PasteGlobalDefinesResponse>(
                _currentContext.ProjectId,
                _currentContext.ClientId,
                _globalDefineListRepository,
                request.GlobalDefineListId,
                request.GlobalDefineListVersion,
                () => _globalDefinesUpdateDomainService.Paste(
                    _currentContext.ProjectId,
                    request.GlobalDefinePasteRequests.ToArray()
                )
            );
        }

        public SubstituteGlobalDefineResponse SubstituteGlobalDefine(SubstituteGlobalDefineRequest request)
        {
            // Locks are fetched before ExecuteWork, outside the delegate, so the substitution uses
            // the lock set as it was when this line ran.
            var locks = LockManager.GetLocksForProject(_currentContext.ProjectId);
            return ExecuteWork(() => _globalDefineSubstitutionDomainService.SubstituteGlobalDefine(
                _currentContext.ProjectId,
                request.GlobalDefinesToSubstitute.ToArray(),
                request.SubstituteGlobalDefineName,
                request.UpdateQuantityRequests.ToArray(),
                locks
            ));
        }

        public RenameGlobalDefineResponse RenameGlobalDefine(RenameGlobalDefineRequest request)
        {
            // Follows the same order as substitution: locks first, then the rename by old and new
            // name. No aggregate id or version is sent.
            var locks = LockManager.GetLocksForProject(_currentContext.ProjectId);
            return ExecuteWork<RenameGlobalDefineResponse>(() => _globalDefinesUpdateDomainService.Rename(
                _currentContext.ProjectId,
                request.OldName,
                request.NewName,
                locks
            ));
        }

    }
}
