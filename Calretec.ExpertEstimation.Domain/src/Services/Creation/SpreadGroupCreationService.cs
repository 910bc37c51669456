/*
 * Adds spread groups to a project's spread group aggregate, either as one new group or by
 * replaying a list of re-insert models. Both operations first load the aggregate for writing
 * through the repository with the inherited unit of work, then change it in memory. No commit is
 * issued in this class.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Bases;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class SpreadGroupCreationService : DomainServiceThatWritesAggregates, ISpreadGroupCreationService
    {
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;
        private readonly ISpreadGroupReInsertDomainService _spreadGroupReInsertDomainService;

        public SpreadGroupCreationService(IUnitOfWork unitOfWork, ISpreadGroupsRepository spreadGroupsRepository,
            ISpreadGroupReInsertDomainService spreadGroupReInsertDomainService) : base(unitOfWork)
        {
            _spreadGroupsRepository = spreadGroupsRepository;
            _spreadGroupReInsertDomainService = spreadGroupReInsertDomainService;
        }

        public AddSpreadGroupResponse AddGroup(Guid projectId)
        {
            // The aggregate's own AddGroup creates the group and returns the new entity.
            var spreadGroups = _spreadGroupsRepository.GetForWrite(projectId, UnitOfWork);
            var spreadGroup = spreadGroups.AddGroup();
            // Only id, name, unit and description are copied into the DTO.
            var spreadGroupDto = new SpreadGroupDto
            {
                Id = spreadGroup.Id,
                Name = spreadGroup.Name,
                Unit = spreadGroup.Unit,
                Description = spreadGroup.Description
            };
            // The single new group is returned as a one-element array.
            return new AddSpreadGroupResponse
            {
                AddedItems = new[] { spreadGroupDto }
            };
        }
        
        /// <summary>
        /// Each model is applied in list order against the same loaded aggregate. An empty list
        /// leaves the aggregate unchanged, and a null list throws in the foreach.
        /// </summary>
        public ReInsertGroupsResponse ReInsertGroups(Guid projectId, List<SpreadGroupReInsertModel> itemsToReInsert)
        {
            var spreadGroups = _spreadGroupsRepository.GetForWrite(projectId, UnitOfWork);
            
            foreach (var spreadGroupReInsertModel in itemsToReInsert)
            {
                _spreadGroupReInsertDomainService.FromReInsertModel(projectId, spreadGroups, spreadGroupReInsertModel);
            }

            // The response carries no data.
            return new ReInsertGroupsResponse();
        }
    }
}
