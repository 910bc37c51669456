/*
 * On a margin change, builds the project's full margin picture and queues it to clients as a
 * single margins-updated message. The changed margin settings are first turned into a DTO. Three
 * lists read through read-only repository access are then attached to it. These are each resource
 * category folder with its direct, overhead and escalation margin percentages, and the margin
 * settings of every direct and every overhead cost schedule item. The message therefore carries
 * the whole current set, not only the changed part.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Margin;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMarginChanges
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MarginChanged>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceScheduleRepository resourceScheduleRepository, IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository)
            : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Handle(MarginChanged fact)
        {
            // This DTO is the message payload, and the three lists below are attached to it.
            var updatedMargin = fact.MarginSettings.ToDto();

            // Each resource category folder is copied into a FolderDto stamped with the fact's
            // project id. Keeping its parent id lets the flat list still describe the folder
            // hierarchy.
            var folders = _resourceScheduleRepository.GetForRead(fact.ProjectId).CategoryFolders
                .Select(f => new FolderDto
                {
                    Id = f.Id,
                    ParentId = f.ParentId,
                    ProjectId = fact.ProjectId,
                    Name = f.Name,
                    DirectMarginPercentage = f.DirectMarginPercentage,
                    OverheadMarginPercentage = f.OverheadMarginPercentage,
                    DirectEscalationMarginPercentage = f.DirectEscalationMarginPercentage,
                    OverheadEscalationMarginPercentage = f.OverheadEscalationMarginPercentage
                }).ToList();

            // Each direct cost schedule item becomes one setting made of its id, margin type, the
            // item type it applies to, and its value.
            var costSchedueMargins = _directCostScheduleRepository.GetForRead(fact.ProjectId).ItemsById.Values
                .Select(i => new MarginSettingDto(i.Id, i.MarginType, i.ApplyToItemType, i.MarginValue)).ToList();

            // The same mapping is applied to every overhead cost schedule item.
            var overheadSchedueMargins = _overheadCostScheduleRepository.GetForRead(fact.ProjectId).ItemsById.Values
                .Select(i => new MarginSettingDto(i.Id, i.MarginType, i.ApplyToItemType, i.MarginValue)).ToList();

            // These three assignments replace whatever these properties held after the conversion
            // above.
            updatedMargin.ResourceCategoryMargins = folders;
            updatedMargin.AdditionDirectMargins = costSchedueMargins;
            updatedMargin.AdditionOverheadMargins = overheadSchedueMargins;

            // A message is queued on every call, and nothing here merges several margin changes.
            var message = new MarginsUpdatedMessage(fact.ProjectId, updatedMargin);
            UnitOfWork.QueueMessage(message);
        }
    }
}
