/*
 * Holds the client-side state of one subcontractor comparison: its items, its subcontractors keyed
 * by id, which subcontractor is selected, lock details and the comparison-level totals. From
 * builds it from a service DTO. It first sets each subcontractor's percentage tooltip against the
 * subcontractor the DTO flags as selected, then the constructor marks dto.SelectedSubcontractorId
 * as selected. UpdateResults later overwrites the totals from a calculation DTO and then refreshes
 * each subcontractor's results and tooltip. The selection flag lives on each
 * SubcontractorDataModel, and the Confirmed, Unplugged and Plugged values sum over whichever
 * subcontractors carry it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using SubcontractorComparisonCalculatedDto = Calretec.ExpertEstimation.Dtos.SubcontractorComparison.SubcontractorComparisonCalculatedDto;
using SubcontractorCalculatedDto = Calretec.ExpertEstimation.Dtos.SubcontractorComparison.SubcontractorCalculatedDto;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison
{
    public class SubcontractorComparisonDataModel : IIdentifiable
    {
        /// <summary>
        /// Backing list for Items; the property hands out this same instance, so
        /// UpdateComparisonItems changes what anyone holding Items sees.
        /// </summary>
        private readonly List<SubcontractorComparisonItemDataModel> _items;
        /// <summary>
        /// Keyed by subcontractor Id so selection changes and removals are direct lookups;
        /// Subcontractors exposes the dictionary's values view.
        /// </summary>
        private readonly Dictionary<Guid, SubcontractorDataModel> _subcontractors;
        private string _lockedBy;

        public SubcontractorComparisonDataModel(
            Guid id,
            Guid itemsLockRecordId,
            string name,
            string description,
            bool isConfirmed,
            IReadOnlyList<SubcontractorComparisonItemDataModel> items,
            IReadOnlyList<SubcontractorDataModel> subcontractors,
            Guid selectedSubcontractorId,
            decimal? selfPerformingTotal,
            decimal? independentCostEstimateValue,
            decimal? quotedValue,
            decimal? total,
            int rank,
            decimal percentDifference)
        {
            Id = id;
            ItemsLockRecordId = itemsLockRecordId;
            Name = name;
            Description = description;
            IsConfirmed = isConfirmed;
            // Items are copied into a new list, so later changes to the caller's list don't reach
            // this model.
            _items = new List<SubcontractorComparisonItemDataModel>(items);
            _subcontractors = subcontractors.ToDictionaryWithCapacity(item => item.Id);
            // Missing totals become 0 here, but UpdateResults stores the calculated totals as
            // given, so these properties can be null after an update.
            SelfPerformingTotal = selfPerformingTotal ?? 0;
            IndependentCostEstimateTotal = independentCostEstimateValue ?? 0;
            QuotedTotal = quotedValue ?? 0;
            Total = total ?? 0;
            Rank = rank;
            PercentDifference = percentDifference;

            // Runs last because it looks up ids in _subcontractors. SelectedSubcontractorId still
            // holds the empty Guid at this point, so the first lookup clears a flag only if a
            // subcontractor has that id. If selectedSubcontractorId matches none,
            // SelectedSubcontractorName and Status stay null.
            UpdateSelectedSubcontractor(selectedSubcontractorId);
        }

        public Guid Id { get; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsConfirmed { get; private set; }
        public Guid SelectedSubcontractorId { get; private set; }
        public string SelectedSubcontractorName { get; private set; }
        public decimal? QuotedTotal { get; private set; }
        public decimal? SelfPerformingTotal { get; private set; }
        public decimal? IndependentCostEstimateTotal { get; private set; }
        public decimal Total { get; private set; }
        public int Rank { get; private set; }
        public decimal PercentDifference { get; private set; }
        public Guid ItemsLockRecordId { get; private set; }
        public string Status { get; private set; }

        public IReadOnlyList<SubcontractorComparisonItemDataModel> Items => _items;
        public IReadOnlyCollection<SubcontractorDataModel> Subcontractors => _subcontractors.Values;

        /// <summary>
        /// Recounted on every read.
        /// </summary>
        public int ExcludedSubcontractorCount => Subcontractors.Count(s => s.IsExcluded);

        public bool IsLocked { get; private set; }

        public void SetIsLocked(bool isLocked)
        {
            // Returns early when nothing changes; nothing is raised either way, so this acts as a
            // plain assignment.
            if (IsLocked == isLocked)
            {
                return;
            }

            IsLocked = isLocked;
        }

        public string LockedBy => _lockedBy;

        public string PercentDifferenceTooltip { get; set; }
        /// <summary>
        /// Sums over every subcontractor flagged as selected, counting null totals as 0, and gives
        /// 0 when none is flagged; the two lines below follow the same rule.
        /// </summary>
        public decimal ConfirmedValue => Subcontractors.Where(s => s.IsSelectedSubcontractor).Sum(s => s.ConfirmedTotal ?? 0);
        public decimal UnpluggedValue => Subcontractors.Where(s => s.IsSelectedSubcontractor).Sum(s => s.UnpluggedTotal ?? 0);
        public decimal PluggedValue => Subcontractors.Where(s => s.IsSelectedSubcontractor).Sum(s => s.PluggedTotal ?? 0);

        public void SetLockedBy(string lockedBy)
        {
            if (_lockedBy == lockedBy)
            {
                return;
            }

            _lockedBy = lockedBy;
        }

        /// <summary>
        /// Tooltips compare each subcontractor with the first one whose own DTO flag says it is
        /// selected, which need not be the one named by dto.SelectedSubcontractorId; with no
        /// flagged subcontractor the tooltips are left unset.
        /// </summary>
        public static SubcontractorComparisonDataModel From(SubcontractorComparisonDto dto)
        {
            var items = SubcontractorComparisonItemDataModel.From(dto.Items);
            var subcontractors = SubcontractorDataModel.From(dto.Subcontractors);
            var selectedSubcontractor = subcontractors.FirstOrDefault(item => item.IsSelectedSubcontractor);
            if (selectedSubcontractor != null)
            {
                foreach (var subcontractor in subcontractors)
                {
                    subcontractor.UpdatePercentageDifferenceTooltip(selectedSubcontractor);
                }
            }

            return new SubcontractorComparisonDataModel(dto.Id, dto.ItemsLockRecordId, dto.Name, dto.Description,
                dto.IsConfirmed, items, subcontractors, dto.SelectedSubcontractorId, dto.SelfPerformingTotal, dto.IndependentCostEstimateTotal,
                dto.QuotedTotal, dto.Total, dto.Rank, dto.PercentageDifference);
        }

        /// <summary>
        /// Rank and PercentDifference fall back to 0 when absent, while the three nullable totals
        /// take the DTO values as they are.
        /// </summary>
        public void UpdateResults(SubcontractorComparisonCalculatedDto dto)
        {
            QuotedTotal = dto.QuotedTotal;
            SelfPerformingTotal = dto.SelfPerformingTotal;
            IndependentCostEstimateTotal = dto.IndependentCostEstimateTotal;
            Total = dto.Total;
            Rank = dto.Rank ?? 0;
            PercentDifference = dto.PercentDifference ?? 0;

            // Tooltips are updated after all results are applied, so every subcontractor is
            // compared with the selected one, wherever it appears in dto.Subcontractors.
            SubcontractorDataModel selectedSubcontractor = null;
            foreach (var subcontractorDto in dto.Subcontractors)
            {
                // Ids the model doesn't hold are skipped; if several selected subcontractors
                // appear, the last one in DTO order wins.
                var subcontractor = GetSubcontractor(subcontractorDto.Id);
                if (subcontractor?.IsSelectedSubcontractor == true)
                {
                    selectedSubcontractor = subcontractor;
                }

                subcontractor?.UpdateResult(subcontractorDto);
            }

            foreach (var subcontractorDto in dto.Subcontractors)
            {
                GetSubcontractor(subcontractorDto.Id)?.UpdatePercentageDifferenceTooltip(selectedSubcontractor);
            }

            // When no selected subcontractor appears in the DTO, every tooltip is cleared to an
            // empty string and Status becomes null.
            Status = selectedSubcontractor?.Status;
        }

        /// <summary>
        /// Scans the values rather than using the key, with the same outcome: the matching
        /// subcontractor or null.
        /// </summary>
        public SubcontractorDataModel GetSubcontractor(Guid subcontractorId)
        {
            return Subcontractors.FirstOrDefault(item => item.Id == subcontractorId);
        }

        /// <summary>
        /// Moves the selection flag from the old id to the new one. The id is stored even when no
        /// subcontractor has it, and then SelectedSubcontractorName and Status keep their previous
        /// values. Status is read once here, so it is a snapshot of that subcontractor's items at
        /// this moment.
        /// </summary>
        public void UpdateSelectedSubcontractor(Guid selectedSubcontractorId)
        {
            if (_subcontractors.TryGetValue(SelectedSubcontractorId, out var previousSubcontractor))
            {
                previousSubcontractor.UpdateIsSelectedSubcontractor(false);
            }

            SelectedSubcontractorId = selectedSubcontractorId;

            if (_subcontractors.TryGetValue(selectedSubcontractorId, out var subcontractor))
            {
                subcontractor.UpdateIsSelectedSubcontractor(true);
                SelectedSubcontractorName = subcontractor.Name;
                Status = subcontractor.Status;
            }
        }

        public void UpdateComparisonIsConfirmed(bool isConfirmed)
        {
            IsConfirmed = isConfirmed;
        }

        public void UpdateSubcontractorIsAutomaticProportioned(Guid subcontractorId, bool isAutomaticProportioned)
        {
            GetSubcontractor(subcontractorId)?.SetIsAutomaticProportioned(isAutomaticProportioned);
        }

        /// <summary>
        /// Clears before adding, so an empty dtos list leaves the comparison with no items.
        /// </summary>
        public void UpdateComparisonItems(IReadOnlyList<SubcontractorComparisonItemDto> dtos)
        {
            _items.Clear();
            foreach (var dto in dtos)
            {
                _items.Add(SubcontractorComparisonItemDataModel.From(dto));
            }
        }

        /// <summary>
        /// Dictionary.Add throws when the id is already present. The new subcontractor's selection
        /// flag comes straight from the DTO and its tooltip stays unset until the next
        /// UpdateResults.
        /// </summary>
        public void AddSubcontractor(SubcontractorDto dto)
        {
            _subcontractors.Add(dto.Id, SubcontractorDataModel.From(dto));
        }

        /// <summary>
        /// Returns the first item whose CostScheduleItemId matches, or null.
        /// </summary>
        public SubcontractorComparisonItemDataModel GetSubcontractorComparisonItemByScheduleId(Guid costScheduleId)
        {
            return _items.FirstOrDefault(item => item.CostScheduleItemId == costScheduleId);
        }

        /// <summary>
        /// Returns only the ids actually removed: unknown ids are ignored and repeated ids appear
        /// once. Selection fields are not touched, so removing the selected subcontractor leaves
        /// SelectedSubcontractorId and SelectedSubcontractorName as they were.
        /// </summary>
        public IReadOnlyCollection<Guid> RemoveSubcontractors(IReadOnlyCollection<Guid> removedSubcontractorIds)
        {
            var removedSubcontractors = new HashSet<Guid>();
            foreach (var removedSubcontractorId in removedSubcontractorIds)
            {
                if (_subcontractors.Remove(removedSubcontractorId))
                {
                    removedSubcontractors.Add(removedSubcontractorId);
                }
            }

            return removedSubcontractors;
        }
    }
}
