/*
 * When matrix items are deleted, registers a callback on the unit of work that drops the project
 * messages tied to those items. The callback rewrites the project's matrix item messages as the
 * current set minus any message whose EntityId is a deleted item id.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.GetsRemoved
{
   public class DeleteRelatedProjectMessages: EventHandlerBase, IHandle<MatrixItemsDeleted>
   {
      private readonly IProjectMessagesQueryDomainService    _projectMessagesQueryDomainService;
      private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

      public DeleteRelatedProjectMessages(IUnitOfWork unitOfWork, IProjectMessagesQueryDomainService projectMessagesQueryDomainService, IProjectMessageManagementDomainService projectMessageManagementDomainService)
         : base(unitOfWork)
      {
         _projectMessagesQueryDomainService     = projectMessagesQueryDomainService;
         _projectMessageManagementDomainService = projectMessageManagementDomainService;
      }

      public void Handle(MatrixItemsDeleted fact)
      {
         // The work is deferred: the query and replace run only when the unit of work invokes the
         // callback, reading the captured fact at that time.
         UnitOfWork.AddProjectMessageUpdateCallback(() =>
                                                    {
                                                       // This Select is lazy and is evaluated during the
                                                       // Where filter below, once the callback runs.
                                                       var matrixItemIds = fact.DeletedMatrixItems.Select(m => m.Id);

                                                       // E.g. messages for items 1, 2 and 3 with item 2
                                                       // deleted: the messages for 1 and 3 remain.
                                                       var updatedProjectMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.MatrixItem).Where(pm => !matrixItemIds.Contains(pm.EntityId));
                                                       // The whole MatrixItem source is replaced with the
                                                       // filtered array. If every message belonged to a
                                                       // deleted item, an empty array is passed.
                                                       _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId, ProjectMessageSource.MatrixItem, updatedProjectMessages.ToArray());
                                                    });
      }
   }
}
