/*
 * Copies values read from spreadsheet named cells into a project's resource schedule: the base
 * rate and sell rate of base resources, and the managed defines in group resources' cost
 * estimates. Sync loads the schedule for writing once and runs three passes in a fixed order over
 * the same id-keyed dictionary. Each pass marks its context elements Success and records the
 * changed resource ids in the shared context. Elements that cannot be synced add a message to the
 * context's Errors or Warnings and are skipped, so one bad element does not stop the others. At
 * the end, a single ResourcesUpdated fact covers every changed resource.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public class SyncResourceLinksDomainService : SyncElementSpreadsheetValueDomainServiceBase, ISyncResourceLinksDomainService
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public SyncResourceLinksDomainService(IResourceScheduleRepository resourceScheduleRepository, IProjectAttachmentRepository projectAttachmentRepository, IUnitOfWork unitOfWork) : base(projectAttachmentRepository, unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Sync(ISyncSpreadsheetDefinesContext context)
        {
            // Returning here, before GetForWrite, means a write load of the schedule only happens
            // when there is at least one element to sync.
            if (context.BaseResourceSellRateElements.IsNullOrEmpty() && context.BaseResourceBaseRateElements.IsNullOrEmpty() && context.GroupResourceElements.IsNullOrEmpty())
            {
                return;
            }

            // UnitOfWork comes from the base class, so the schedule is loaded within the same unit
            // of work that the base class's cost-estimate sync uses.
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(context.ProjectId, UnitOfWork);
            // All three passes share resourceSchedule.ItemsById and context.UpdatedResourceIds.
            SyncBaseResourceBaseRates(resourceSchedule.ItemsById, context);
            SyncBaseResourceSellRates(resourceSchedule.ItemsById, context);
            SyncGroupResourceManagedDefines(resourceSchedule.ItemsById, context);

            if (!context.UpdatedResourceIds.Any())
            {
                return;
            }

            // One resource can be recorded by more than one pass, for example by both the
            // base-rate and sell-rate passes, so Distinct keeps it from appearing twice in the
            // raised fact.
            var updatedResourceIds = context.UpdatedResourceIds.Distinct().ToArray();
            var updatedResources = resourceSchedule.ItemsById.TryGetMany(updatedResourceIds).ToArray();

            // One fact is raised for the whole batch rather than one per resource.
            DomainFacts.Raise(new ResourcesUpdated(context.ProjectId, null, updatedResources.Select(ur => new UpdateResourceMetadata(ur, true)).ToArray()));
        }

        private void SyncBaseResourceBaseRates(IDictionary<Guid, IUpdatableResource> resourcesById, ISyncSpreadsheetDefinesContext context)
        {
            if (context.BaseResourceBaseRateElements.IsNullOrEmpty())
            {
                return;
            }

            foreach (var baseResourceBaseRateElement in context.BaseResourceBaseRateElements)
            {
                // A missing id gives null from GetValueOrDefault, and the pattern fails. It also
                // fails for an id that belongs to a group resource. Both cases are reported as an
                // error here, not a warning.
                if (!(resourcesById.GetValueOrDefault(baseResourceBaseRateElement.ResourceId) is IUpdatableBaseResource baseResource))
                {
                    context.Errors.Add($"Base Resource with Id {baseResourceBaseRateElement.ResourceId} was not found.");
                    continue;
                }

                // A resource whose id appears in ProjectLocks is skipped and is not modified.
                if (context.ProjectLocks.Any(i => i.RecordId == baseResource.Id))
                {
                    context.Warnings.Add("Base Resource " + baseResource.Name + " is currently locked.");
                    continue;
                }

                // The checks run in sequence: lock, link, spreadsheet, named cell. Only the first
                // failing check adds a message. A skipped element keeps whatever Success value it
                // already had.
                if (baseResource.BaseRateExcelCellIdentifier == null)
                {
                    context.Warnings.Add("Base Resource '" + baseResource.Name + "' does not have a base rate link.");
                    continue;
                }

                var projectAttachment = context.AttachmentsById.GetValueOrDefault(baseResource.BaseRateExcelCellIdentifier.AttachmentId);
                if (projectAttachment == null)
                {
                    context.Warnings.Add("Base Resource '" + baseResource.Name + "' base rate is linked to a Spreadsheet that could not be found.");
                    continue;
                }

                // The link's NameCell must equal a defined name exactly, using string equality.
                // When several names match, the first one is used.
                var namedCellDefine = projectAttachment.NamedCellDefineList.Items.FirstOrDefault(nc => nc.Name == baseResource.BaseRateExcelCellIdentifier.NameCell);
                if (namedCellDefine == null)
                {
                    context.Warnings.Add("Base Resource '" + baseResource.Name + "' base rate is linked to a Spreadsheet Named Cell that could not be found.");
                    continue;
                }

                baseResource.SetBaseRateFromExcelValue(context.ProjectId, namedCellDefine.Value);
                // Success is decided by reading the rate back after the setter runs. If the setter
                // leaves BaseRate different from the cell value, the element is not marked
                // successful and the id is not recorded.
                baseResourceBaseRateElement.Success = baseResource.BaseRate == namedCellDefine.Value;
                if (baseResourceBaseRateElement.Success)
                {
                    context.UpdatedResourceIds.Add(baseResourceBaseRateElement.ResourceId);
                }
            }
        }

        /// <summary>
        /// This follows the same steps as the base-rate pass, but it uses the sell-rate link and
        /// the SellRate property.
        /// </summary>
        private void SyncBaseResourceSellRates(IDictionary<Guid, IUpdatableResource> resourcesById, ISyncSpreadsheetDefinesContext context)
        {
            if (context.BaseResourceSellRateElements.IsNullOrEmpty())
            {
                return;
            }

            foreach (var baseResourceSellRateElement in context.BaseResourceSellRateElements)
            {
                if (!(resourcesById.GetValueOrDefault(baseResourceSellRateElement.ResourceId) is IUpdatableBaseResource baseResource))
                {
                    context.Errors.Add($"Base Resource with Id {baseResourceSellRateElement.ResourceId} was not found.");
                    continue;
                }

                if (context.ProjectLocks.Any(i => i.RecordId == baseResource.Id))
                {
                    context.Warnings.Add("Base Resource '" + baseResource.Name + "' is currently locked.");
                    continue;
                }

                if (baseResource.SellRateExcelCellIdentifier == null)
                {
                    context.Warnings.Add("Base Resource '" + baseResource.Name + "' does not have a sell rate link.");
                    continue;
                }

                var projectAttachment = context.AttachmentsById.GetValueOrDefault(baseResource.SellRateExcelCellIdentifier.AttachmentId);
                if (projectAttachment == null)
                {
                    context.Warnings.Add("Base Resource '" + baseResource.Name + "' sell rate is linked to a Spreadsheet that could not be found.");
                    continue;
                }

                var namedCellDefine = projectAttachment.NamedCellDefineList.Items.FirstOrDefault(nc => nc.Name == baseResource.SellRateExcelCellIdentifier.NameCell);
                if (namedCellDefine == null)
                {
                    context.Warnings.Add("Base Resource '" + baseResource.Name + "' sell rate is linked to a Spreadsheet Named Cell that could not be found.");
                    continue;
                }

                baseResource.SetSellRateFromExcelValue(context.ProjectId, namedCellDefine.Value);
                baseResourceSellRateElement.Success = baseResource.SellRate == namedCellDefine.Value;
                if (baseResourceSellRateElement.Success)
                {
                    context.UpdatedResourceIds.Add(baseResourceSellRateElement.ResourceId);
                }
            }
        }

        private void SyncGroupResourceManagedDefines(IDictionary<Guid, IUpdatableResource> resourcesById, ISyncSpreadsheetDefinesContext context)
        {
            if (context.GroupResourceElements.IsNullOrEmpty())
            {
                return;
            }

            // Elements are grouped by resource, so each group resource's cost estimate is synced
            // once with all of its requested define names. For example, three elements for one
            // group give a single sync call with three names.
            foreach (var groupResourceElements in context.GroupResourceElements.GroupBy(e => e.ResourceId))
            {
                if (!(resourcesById.GetValueOrDefault(groupResourceElements.Key) is IUpdatableGroupResource groupResource))
                {
                    // Unlike the base-resource passes, an unknown or non-group id is reported as a
                    // warning here.
                    context.Warnings.Add($"Group Resource with Id {groupResourceElements.Key} was not found.");
                    continue;
                }

                if (context.ProjectLocks.Any(i => i.RecordId == groupResource.Id))
                {
                    context.Warnings.Add("Group Resource '" + groupResource.Name + "' is currently locked.");
                    continue;
                }


                // context.Warnings is passed into the cost-estimate sync, so any messages it
                // produces are added to the same list the caller reads.
                var syncCostEstimateContext = CreateSyncCostEstimateContext(
                    context.ProjectId,
                    groupResource.CostEstimate,
                    groupResourceElements.Select(e => e.ManagedDefineName).ToArray(),
                    ManagedDefinesArea.ResourceCalcSheetTemplate,
                    ScheduledCalculationType.Resources,
                    context.Warnings);
                // The result is materialised once, so the Contains checks below do not enumerate
                // the sync result again.
                var syncedDefineNames = SyncCostEstimateManagedDefines(syncCostEstimateContext).ToArray();

                foreach (var groupResourceElement in groupResourceElements)
                {
                    // Each element is matched by its define name. Elements whose names were not
                    // returned by the sync keep their current Success value.
                    if (syncedDefineNames.Contains(groupResourceElement.ManagedDefineName))
                    {
                        groupResourceElement.Success = true;
                    }
                }

                // A single synced define is enough to treat the whole resource as changed. For
                // example, if one of three defines syncs, the id is recorded once, one
                // ShardChanged is raised, and the calculation type is added.
                if (groupResourceElements.Any(e => e.Success))
                {
                    context.UpdatedResourceIds.Add(groupResourceElements.Key);
                    DomainFacts.Raise(new ShardChanged(groupResourceElements.Key, typeof(Resource)));
                    context.ScheduledCalculationTypes.Add(syncCostEstimateContext.ScheduledCalculationType);
                }
            }
        }
    }
}
