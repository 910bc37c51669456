/*
 * Removes, from the project's matrix-item messages, those that belong to items of the deleted
 * matrices. The handler only registers a callback on the unit of work, so the query and
 * replacement run whenever the unit of work invokes it, not during Handle.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.GetsDeleted
{
    public class DeleteRelatedProjectMessages : EventHandlerBase, IHandle<MatrixesDeleted>
    {
        readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        public DeleteRelatedProjectMessages(IUnitOfWork unitOfWork, IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService) : base(unitOfWork)
        {
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        public void Handle(MatrixesDeleted fact)
        {
            // The lambda captures the fact, so the deleted matrices stay reachable until the
            // callback runs.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // Deferred query: Contains below walks the deleted matrices' items again for each
                // message tested.
                var matrixItemIds = fact.Matrixes.SelectMany(m => m.MatrixItemList.Items).Select(m => m.Id);
                var messagesForProject = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.MatrixItem)
                .Where(pm => !matrixItemIds.Contains(pm.EntityId));
                // Replaces the whole MatrixItem message set with the survivors; ToArray forces the
                // filter to run here.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId, ProjectMessageSource.MatrixItem, messagesForProject.ToArray());
            });

        }
    }
}
