/*
 * Pushes spreadsheet values into the managed defines of resource calculation templates'
 * calculation sheets. The templates are loaded once for write, and the elements are grouped by
 * TemplateId. Each group needs a found, unlocked template. Instead of building a cost-estimate
 * context, the group calls the base class's SyncManagedDefines directly on the sheet's managed
 * defines. Any successful element queues the ResourceTemplates calculation, and no change fact is
 * raised.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    /// <summary>
    /// Applies spreadsheet values to the managed defines of resource calculation templates' sheets,
    /// marking each element that took its value and queuing a resource template recalculation.
    /// </summary>
    public class SyncResourceCalculationTemplateManagedDefinesDomainService : SyncElementSpreadsheetValueDomainServiceBase, ISyncResourceCalculationTemplateManagedDefinesDomainService
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;

        public SyncResourceCalculationTemplateManagedDefinesDomainService(IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
            IProjectAttachmentRepository projectAttachmentRepository,
            IUnitOfWork unitOfWork)
            : base(projectAttachmentRepository, unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
        }

        public void Sync(ISyncSpreadsheetDefinesContext context)
        {
            // Nothing to apply, so the templates are not loaded for write.
            if (context.ResourceCalculationSheetElements.IsNullOrEmpty())
            {
                return;
            }

            var templates = _resourceCalculationTemplatesRepository.GetForWrite(context.ProjectId, UnitOfWork);

            // Several define names for one template are synced together in one call.
            foreach (var grouping in context.ResourceCalculationSheetElements.GroupBy(e => e.TemplateId))
            {
                // A template Id absent from the loaded list is recorded as an error, not a
                // warning.
                var template = templates.Items.FirstOrDefault(i => i.Id == grouping.Key);
                if (template == null)
                {
                    context.Errors.Add($"Resource Calculation Template with Id {grouping.Key} was not found.");
                    continue;
                }

                // The lock is matched against the template's own Id, and only after the template
                // is found.
                if (context.ProjectLocks.Any(pl => pl.RecordId == template.Id))
                {
                    context.Warnings.Add("Resource Calculation Template '" + template.Name + "' is currently locked.");
                    continue;
                }

                // The area is passed as its description text rather than as the enum. The
                // calculation type is supplied later as a constant.
                var syncedDefineNames = SyncManagedDefines(context.ProjectId,
                    template.CalculationSheet.ManagedDefines,
                    grouping.Select(e => e.ManagedDefineName).ToArray(),
                    ManagedDefinesArea.ResourceCalcSheetTemplate.ToDescription(),
                    context.Warnings).ToArray();

                // Matching is by define name, so each element whose name was synced is marked,
                // duplicates included.
                foreach (var element in grouping.Where(e => syncedDefineNames.Contains(e.ManagedDefineName)))
                {
                    element.Success = true;
                }

                if (grouping.Any(e => e.Success))
                {
                    // The same calculation type is added once for each group that had at least one
                    // success.
                    context.ScheduledCalculationTypes.Add(ScheduledCalculationType.ResourceTemplates);
                }
            }
        }
    }
}
