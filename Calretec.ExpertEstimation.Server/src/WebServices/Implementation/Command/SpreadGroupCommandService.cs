/*
 * Serves the spread group commands for the current project. Each operation makes one call to the
 * creation, deletion or update domain service inside ExecuteWork from CommandServiceBase and
 * returns that service's response unchanged. The project id always comes from the injected current
 * context, never from the request, so every change is scoped to the caller's project. Requests
 * only supply the groups or the list of update entries to apply.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class SpreadGroupCommandService : CommandServiceBase, ISpreadGroupCommandService
    {
        /// <summary>
        /// The source of ProjectId for every operation below.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly ISpreadGroupCreationService _spreadGroupCreationService;
        private readonly ISpreadGroupDeletionDomainService _spreadGroupDeletionDomainService;
        /// <summary>
        /// Creation handles adding and re-inserting groups, deletion handles removal, and update
        /// handles changes to group properties.
        /// </summary>
        private readonly ISpreadGroupUpdateDomainService _spreadGroupUpdateDomainService;

        public SpreadGroupCommandService(Func<IUnitOfWork> unitOfWorkFactory,
                                    ILockManager lockManager,
                                    ICurrentContext currentContext,
                                    ISpreadGroupCreationService spreadGroupCreationService,
                                    ISpreadGroupDeletionDomainService spreadGroupDeletionDomainService,
                                    ISpreadGroupUpdateDomainService spreadGroupUpdateDomainService) : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _spreadGroupCreationService = spreadGroupCreationService;
            _spreadGroupDeletionDomainService = spreadGroupDeletionDomainService;
            _spreadGroupUpdateDomainService = spreadGroupUpdateDomainService;
        }

        public AddSpreadGroupResponse AddSpreadGroup(AddSpreadGroupRequest request)
        {
            return this.ExecuteWork(() =>
            {
                // The request is not read; AddGroup receives only the project id.
                return this._spreadGroupCreationService.AddGroup(_currentContext.ProjectId);
            });
        }

        public RemoveGroupsResponse RemoveGroups(RemoveGroupsRequest request)
        {
            return this.ExecuteWork(() =>
            {
                // The groups named in the request are deleted within the current project, and
                // ReInsertGroups below passes a request list of groups to the creation service to
                // be inserted again.
                return _spreadGroupDeletionDomainService.DeleteGroups(_currentContext.ProjectId, request.GroupsToDelete);
            });
        }

        public ReInsertGroupsResponse ReInsertGroups(ReInsertGroupsRequest request)
        {
            return this.ExecuteWork(() =>
            {
                return this._spreadGroupCreationService.ReInsertGroups(_currentContext.ProjectId, request.GroupsToReInsert);
            });
        }

        public UpdateSpreadGroupAllocationResponse UpdateSpreadGroupAllocation(UpdateSpreadGroupAllocationRequest request)
        {
            return this.ExecuteWork(() =>
            {
                // Each update operation passes the request's Requests collection to one method of
                // the update domain service, with one method per property: spread allocation,
                // name, description and unit.
                return this._spreadGroupUpdateDomainService.UpdateSpreadAllocation(_currentContext.ProjectId, request.Requests);
            });
        }

        public UpdateNameResponse UpdateName(UpdateNameRequest request)
        {
            return this.ExecuteWork(() =>
            {
                return this._spreadGroupUpdateDomainService.UpdateName(_currentContext.ProjectId, request.Requests);
            });
        }

        public UpdateDescriptionResponse UpdateDescription(UpdateDescriptionRequest request)
        {
            return this.ExecuteWork(() =>
            {
                return this._spreadGroupUpdateDomainService.UpdateDescription(_currentContext.ProjectId, request.Requests);
            });
        }

        public UpdateUnitResponse UpdateUnit(UpdateUnitRequest request)
        {
            return this.ExecuteWork(() =>
            {
                // As with the other updates, the result of UpdateUnit is returned as the response
                // without change.
                return this._spreadGroupUpdateDomainService.UpdateUnit(_currentContext.ProjectId, request.Requests);
            });
        }
    }
}
