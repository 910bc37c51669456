/*
 * Hands take-off edits for the current project to two update domain services, each call wrapped in
 * ExecuteWork from CommandServiceBase. UpdateTakeOff passes the take-off set id, the updated
 * take-off and the prorata requests. SaveTakeOffAttributes passes the attribute list. Both read
 * the project id from the current context at call time and return whatever the domain service
 * returns.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// Command endpoints for the take-off of a take-off set and the project's take-off attributes.
    /// </summary>
    public class TakeOffCommandService : CommandServiceBase, ITakeOffCommandService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ITakeOffSetUpdateDomainService _takeOffSetUpdateDomainService;
        private readonly ITakeOffAttributeUpdateDomainService _takeOffAttributeUpdateDomainService;

        /// <summary>
        /// The unit-of-work factory and the lock manager go to the base constructor. The current
        /// context and the two domain services are kept in this class's fields.
        /// </summary>
        public TakeOffCommandService(Func<IUnitOfWork> unitOfWorkFactory,
                                     ILockManager lockManager,
                                     ICurrentContext currentContext,
                                     ITakeOffSetUpdateDomainService takeOffSetUpdateDomainService,
                                     ITakeOffAttributeUpdateDomainService takeOffAttributeUpdateDomainService) : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _takeOffSetUpdateDomainService = takeOffSetUpdateDomainService;
            _takeOffAttributeUpdateDomainService = takeOffAttributeUpdateDomainService;
        }

        public UpdateTakeOffResponse UpdateTakeOff(UpdateTakeOffRequest request)
        {
            // The lambda defers the domain call, so it runs only when ExecuteWork invokes it and
            // not while this method builds the argument.
            return ExecuteWork(() => _takeOffSetUpdateDomainService.UpdateTakeOff(_currentContext.ProjectId, request.TakeOffSetId, request.UpdatedTakeOff, request.ProrataRequests));
        }

        public SetTakeOffAttributesResponse SaveTakeOffAttributes(SaveTakeOffAttributesRequest request)
        {
            // The attribute list is passed exactly as received. The only value this method adds is
            // the project id.
            return ExecuteWork(() => _takeOffAttributeUpdateDomainService.Update(_currentContext.ProjectId, request.TakeOffAttributes));
        }
    }
}
