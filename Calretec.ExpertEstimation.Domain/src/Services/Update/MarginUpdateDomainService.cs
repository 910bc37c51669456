/*
 * Applies a project's margin edits to its margin settings, its resource schedule folders and its
 * direct and overhead cost schedule items. Each of these is loaded for write through the
 * UnitOfWork held by the base class. One UpdateProjectMargins overload takes a project summary
 * lock and refuses to run while another client holds a conflicting lock; it then changes only the
 * name, enabled flag and order of existing margins. The other overload replaces the margin
 * collections outright and pushes the per-resource-type, per-folder and per-item percentages. All
 * three public methods end by raising a MarginChanged fact for the project.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.Margin;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Margin;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

#endregion

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class MarginUpdateDomainService : DomainServiceThatWritesAggregates, IMarginUpdateDomainService
    {
        private readonly IMarginSettingsRepository _marginSettingsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly ILockManager _lockManager;
        private readonly IConnectedClientManager _connectedClientManager;

        public MarginUpdateDomainService(
            IUnitOfWork unitOfWork,
            IMarginSettingsRepository marginSettingsRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            ILockManager lockManager,
            IConnectedClientManager connectedClientManager)
            : base(unitOfWork)
        {
            _marginSettingsRepository = marginSettingsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _lockManager = lockManager;
            _connectedClientManager = connectedClientManager;
        }

        /// <summary>
        /// Only margins whose Id matches an incoming DTO are touched. A DTO with no matching margin
        /// is ignored, and a margin with no DTO keeps its values. A lock conflict comes back as a
        /// SaveResponse carrying a message rather than as an exception.
        /// </summary>
        public SaveResponse UpdateProjectMargins(Guid projectId, Guid projectSummaryLockId, int clientId, 
            ProjectPropertiesMarginDto[] margins)
        {
            var lockResult = _lockManager.Acquire(new[] { projectSummaryLockId }, projectId, 0, Guid.NewGuid());
            //Exclude local client from joint project lock check as it IS possible YOU are editing the Project Summary (General Properties) tab at the same time.
            var otherClientLocks = lockResult.ExistingOutOfScopeLocks.Where(l => l.ClientId != clientId).ToArray();

            // Only the first conflicting lock is reported. If its client can no longer be found
            // through the connected client manager, the message names "Unknown User".
            if (otherClientLocks.Length > 0)
            {
                var existingOutOfScopeLock = otherClientLocks[0];
                string remoteUserName;
                if (!_connectedClientManager.TryGetClient(existingOutOfScopeLock.ClientId, out var connectedClient))
                    remoteUserName = "Unknown User";
                else
                    remoteUserName = connectedClient.UserName;

                return new SaveResponse($"Unable to update Project Margins at this time as the Project Summary is currently being edited by {remoteUserName}. Please ensure changes have been saved and try again.");
            }

            try
            {
                var margin = _marginSettingsRepository.GetForWrite(projectId, UnitOfWork);
                var marginsById = margins.ToDictionaryWithCapacity(item => item.Id);

                // The explicit cast expects every entry in Margins to be a ProjectMargin. Any
                // other implementation raises InvalidCastException part way through the loop.
                foreach (var projectMargin in margin.ProjectMarginSettings.Margins)
                {
                    if (marginsById.TryGetValue(projectMargin.Id, out var marginDto))
                    {
                        //first save name enabled and order.
                        ((ProjectMargin)projectMargin).UpdateNameEnabledOrder(marginDto);
                    }
                }

                //raising event to actually maybe recalc if enabled and update percentages
                DomainFacts.Raise(new MarginChanged(projectId, margin));
            }
            finally
            {
                // Only the locks this call newly acquired are released, so a lock the client
                // already held before the call stays held. Because this runs in finally, the
                // release still happens when loading, updating or raising the fact throws.
                _lockManager.Release(lockResult.NewlyAcquiredLocks.Select(item => item.Id).ToArray());
            }

            return new SaveResponse();
        }

        /// <summary>
        /// The order matters: validate, replace the settings collections, update each resource type
        /// and its top-level folder, update nested folders, update direct then overhead items, and
        /// finally raise MarginChanged once.
        /// </summary>
        public UpdateProjectMarginsResponse UpdateProjectMargins(Guid projectId,  MarginDto projectMargins)
        {
            var repo = _marginSettingsRepository.GetForWrite(projectId, UnitOfWork);

            // Validation runs before any assignment. If the contract-value margins exceed one
            // hundred percent, the exception leaves the loaded settings unmodified.
            RegularMarginCalculator.ThrowIfContractValueMarginsMoreThanOneHundredPercent(projectMargins.Margins);

            repo.ProjectMarginSettings.ProvisionalSumsMarginPercentage = projectMargins.ProvisionalSumsMarginPercentage;
            repo.ProjectMarginSettings.FixedMargin = projectMargins.FixedMargin;
            // Existing margins are replaced outright by new ones built from the DTOs, so a margin
            // missing from the request is dropped.
            repo.ProjectMarginSettings.Margins = projectMargins.Margins.Select(ProjectMargin.Create).ToArray();
            repo.ProjectMarginSettings.PostMarginAdjustments = projectMargins.PostmarginAdjustments.Select(pma =>
                new PostMarginAdjustment(pma.LineNumber, pma.Description, pma.Amount)).ToArray();

            // Risk and opportunity rows are swapped only when they differ from the stored rows.
            // This keeps RiskAndOpportunitiesChanged from firing on saves that left them
            // unchanged. Premargin adjustments below are always replaced.
            if (RiskAndOpportunitiesUpdateRequired(projectMargins.RiskAndOpportunities, repo))
            {
                repo.ProjectMarginSettings.RiskAndOpportunities = projectMargins.RiskAndOpportunities.Select(r =>
                    new RiskAndOpportunity(r.LineNumber, r.Comment, r.Labour, r.Material, r.Plant, r.Subcontract, r.Other, r.PercentageLikely)).ToArray();
                DomainFacts.Raise(new RiskAndOpportunitiesChanged(projectId));
            }

            repo.ProjectMarginSettings.PremarginAdjustments = projectMargins.PremarginAdjustments.Select(p =>
                new PremarginAdjustment(p.LineNumber, p.Comment, p.Labour, p.Material, p.Plant, p.Subcontract, p.Other)).ToArray();



            var folders = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork).CategoryFolders.GetResourceTypeFolders().ToArray();

            // The loop visits every ResourceType value, not just those present in the request.
            foreach (ResourceType type in Enum.GetValues(typeof(ResourceType)))
            {
                var resourceTypeDto = projectMargins.ResourceTypeMarginSettings.FirstOrDefault(rt => rt.ResourceType == type);

                // A resource type's top-level folder DTO is matched by its Name equalling the enum
                // name and by ParentId being Guid.Empty. A nested folder with the same name is not
                // picked up.
                var folderDto = projectMargins.ResourceCategoryMargins.FirstOrDefault(f => f.Name == type.ToString() && f.ParentId == Guid.Empty);

                // When no folder DTO matches, all four percentages are set to 0. For example, a
                // type absent from ResourceCategoryMargins ends up with 0% direct, overhead and
                // both escalation margins. A folder that is not an IUpdatableResourceFolder is
                // left alone.
                if (folders.GetResourceTypeFolder(type) is IUpdatableResourceFolder updatableFolder)
                {
                    updatableFolder.SetDirectMarginPercentage(folderDto?.DirectMarginPercentage ?? 0);
                    updatableFolder.SetOverheadMarginPercentage(folderDto?.OverheadMarginPercentage ?? 0);
                    updatableFolder.SetDirectEscalationMarginPercentage(folderDto?.DirectEscalationMarginPercentage ?? 0);
                    updatableFolder.SetOverheadEscalationMarginPercentage(folderDto?.OverheadEscalationMarginPercentage ?? 0);
                }
                // Risk/opportunity and premargin percentages for a type change only when the
                // request carries a DTO for it. Otherwise the stored values stay.
                if (resourceTypeDto != null)
                {
                    var resourceTypeMargin = repo.ProjectMarginSettings.ResourceTypeMargins[type];
                    resourceTypeMargin.RiskOpportunitiesMarginPercentage =
                        resourceTypeDto.RiskOpportunitiesMarginPercentage;
                    resourceTypeMargin.PremarginAdjustmentsMarginPercentage =
                        resourceTypeDto.PremarginAdjustmentsMarginPercentage;
                }
            }
            UpdateResourceCategoryMargins(projectId, projectMargins.ResourceCategoryMargins);

            UpdateDirectItemAdditionalMargins(projectId, projectMargins.AdditionDirectMargins);

            UpdateOverheadItemAdditionalMargins(projectId, projectMargins.AdditionOverheadMargins);

            DomainFacts.Raise(new MarginChanged(projectId, repo));

            return new UpdateProjectMarginsResponse();
        }

        /// <summary>
        /// Every margin calculated on total cost with escalation falls back to plain total cost.
        /// The percentage check then runs on the enabled margins only. If it throws, the
        /// calculation types have already been changed in memory and no MarginChanged is raised.
        /// </summary>
        public void EscelationNoLongerEnabled(Guid projectId)
        {
            var marginEntity = _marginSettingsRepository.GetForWrite(projectId, UnitOfWork);
            var settings = marginEntity.ProjectMarginSettings;
            foreach (var margin in settings.Margins)
            {
                if (margin.CalculationType == MarginCalculationType.OnTotalCostWithEscalation)
                {
                    ((ProjectMargin)margin).SetCalculationType(MarginCalculationType.OnTotalCost);
                }
            }
            RegularMarginCalculator.ThrowIfContractValueMarginsMoreThanOneHundredPercent(settings.GetEnabledMargins());

            DomainFacts.Raise(new MarginChanged(projectId, marginEntity));
        }

        /// <summary>
        /// Entries are matched to overhead items by ScheduleId, and entries with no matching item
        /// are skipped. Each matched item gets its apply-to item type, margin type and margin value
        /// set in that order, each call carrying the projectId.
        /// </summary>
        private void UpdateOverheadItemAdditionalMargins(Guid projectId, 
            IEnumerable<MarginSettingDto> additionOverheadMargins)
        {
            var overheadItems =_overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork).ItemsById;

            var itemsUpdated = new List<ICostScheduleItem>();
            additionOverheadMargins.ForEach(margin =>
            {
                if (!overheadItems.TryGetValue(margin.ScheduleId, out var item)) return;

                item.SetApplyMarginToItemType(projectId, margin.ToItemType);
                item.SetMarginType(projectId, margin.MarginType);
                item.SetMarginValue(projectId, margin.MarginValue);

                itemsUpdated.Add(item);
            });
        }

        /// <summary>
        /// Mirrors the overhead variant but works on the direct cost schedule. Items are matched by
        /// ScheduleId, unknown ids are ignored, and the same three setters run in the same order.
        /// </summary>
        private void UpdateDirectItemAdditionalMargins(Guid projectId, IEnumerable<MarginSettingDto> additionDirectMargins)
        {
            var directItems = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork).ItemsById;

            var itemsUpdated = new List<ICostScheduleItem>();
            additionDirectMargins.ForEach(margin =>
            {
                if (!directItems.TryGetValue(margin.ScheduleId, out var item)) return;

                item.SetApplyMarginToItemType(projectId, margin.ToItemType);
                item.SetMarginType(projectId, margin.MarginType);
                item.SetMarginValue(projectId, margin.MarginValue);

                itemsUpdated.Add(item);
            });
        }

        /// <summary>
        /// ToDictionary throws ArgumentException if two incoming folders share an Id. Folders whose
        /// Id is not in the request keep their current percentages.
        /// </summary>
        private void UpdateResourceCategoryMargins(Guid projectId, IEnumerable<FolderDto> resourceCategoryMargins)
        {
            var lookup = resourceCategoryMargins.ToDictionary(k => k.Id, v => v);

            var categoryFolders = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork).CategoryFolders;

            // The foreach variable's type makes each folder be cast explicitly, so a folder that
            // does not implement IUpdatableResourceFolder raises InvalidCastException.
            foreach (IUpdatableResourceFolder folder in categoryFolders)
            {
                if (lookup.ContainsKey(folder.Id))
                {
                    folder.SetDirectMarginPercentage(lookup[folder.Id].DirectMarginPercentage);
                    folder.SetOverheadMarginPercentage(lookup[folder.Id].OverheadMarginPercentage);
                    folder.SetDirectEscalationMarginPercentage(lookup[folder.Id].DirectEscalationMarginPercentage);
                    folder.SetOverheadEscalationMarginPercentage(lookup[folder.Id].OverheadEscalationMarginPercentage);
                }
            }
        }

        private bool RiskAndOpportunitiesUpdateRequired(IReadOnlyCollection<RiskAndOpportunityDto> riskAndOpportunities, MarginSettings margin)
        {
            if (riskAndOpportunities == null)
                return true;

            var rnos = margin?.ProjectMarginSettings?.RiskAndOpportunities;

            if (riskAndOpportunities.Count() != rnos.Length)
                return true;

            foreach(var rno in riskAndOpportunities)
            {
                // With duplicate stored line numbers, FirstOrDefault compares against the first
                // stored row that has that number.
                var specificrRno = rnos.FirstOrDefault(ero => ero.LineNumber == rno.LineNumber);

                if (specificrRno == null)
                    return true;

                if (specificrRno.Comment != rno.Comment)
                    return true;

                if (specificrRno.Labour != rno.Labour)
                    return true;

                if (specificrRno.Plant != rno.Plant)
                    return true;

                if (specificrRno.Material != rno.Material)
                    return true;

                if (specificrRno.Subcontract != rno.Subcontract)
                    return true;

                if (specificrRno.Other != rno.Other)
                    return true;

                if (specificrRno.PercentageLikely != rno.PercentageLikely)
                    return true;
            }

            return false;
        }
    }
}
