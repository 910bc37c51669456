/*
 * Holds one subcontractor's side of a comparison: its items, its calculated totals and rank, and
 * the text shown for its status and percentage difference. The constructor and UpdateResult both
 * end in CalculateStateTotals, which sums item factored totals by resource state into
 * PluggedTotal, UnpluggedTotal and ConfirmedTotal. Status is rebuilt from the items on every read
 * and takes a different form when the name marks this as the self-performing subcontractor.
 * Selection is set from outside through UpdateIsSelectedSubcontractor, and the tooltip needs the
 * selected subcontractor passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using SubcontractorCalculatedDto = Calretec.ExpertEstimation.Dtos.SubcontractorComparison.SubcontractorCalculatedDto;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison
{
    public sealed class SubcontractorDataModel : IHaveRateSourceLines, IIdentifiable
    {
        /// <summary>
        /// Backing list for Items and Lines; UpdateSubcontractorItems replaces its contents
        /// wholesale.
        /// </summary>
        private readonly List<SubcontractorItemDataModel> _items;

        public Guid Id { get; private set; }
        public string Name { get; private set; } = string.Empty;
        public string Notes { get; private set; } = string.Empty;
        public IReadOnlyCollection<SubcontractorItemDataModel> Items => _items;
        public bool IsSelectedSubcontractor { get; private set; }
        public bool IsAutomaticProportioned { get; private set; }
        public bool IsSelfPerformingSubcontractor { get; private set; }
        public bool IsExcluded { get; private set; }

        /// <summary>
        /// Sum skips null values, so items without an allocated estimate add nothing and an
        /// all-null list gives 0, matching the empty-list case.
        /// </summary>
        public decimal? ProportionedIndependentCostEstimateValue
        {
            get
            {
                if (Items.Count == 0)
                {
                    return 0;
                }

                return Items.Sum(item => item.IndependentCostEstimateAllocatedTotal);
            }
        }

        public decimal? QuotedTotal { get; private set; }
        public decimal? IndependentCostEstimateTotal { get; private set; }
        public decimal? IndependentCostEstimateAllocatedTotal { get; private set; }
        public decimal? SelfPerformingTotal { get; private set; }
        public decimal Total { get; private set; }
        public decimal? PluggedTotal { get; private set; }
        public decimal? UnpluggedTotal { get; private set; }
        public decimal? ConfirmedTotal { get; private set; }
        /// <summary>
        /// Exposes the same items as rate-source lines for IHaveRateSourceLines.
        /// </summary>
        public IEnumerable<IHaveRateSourceFields> Lines => Items;

        /// <summary>
        /// For the self-performing subcontractor only the count of items whose CostEstimateTotal
        /// IsNullOrZero is reported; otherwise the text is built in up to three parts. For example,
        /// take 3 items where 1 has a QuotedRate that IsNullOrZero, 1 has a CostEstimateTotal that
        /// IsNotNullOrZero and 1 takes its rate from another subcontractor. That reads "1 unpriced
        /// item and 1 item has self performed value and 1 item is sourced from an alternative
        /// Subcontractor".
        /// </summary>
        public string Status
        {
            get
            {
                if (IsSelfPerformingSubcontractor)
                {
                    var notPricedCount = Items.Count(i => i.CostEstimateTotal.IsNullOrZero());
                    return $"{notPricedCount} unpriced self performed {(notPricedCount == 1 ? "item" : "items")}";
                }
                var unpricedItemsCount = Items.Count(item => item.QuotedRate.IsNullOrZero());
                var status = $"{unpricedItemsCount} unpriced {(unpricedItemsCount == 1 ? "item" : "items")}";

                var selfPerformedItemsCount = Items.Count(i => i.CostEstimateTotal.IsNotNullOrZero());
                if (selfPerformedItemsCount > 0)
                {
                    status =
                        $"{status} and {selfPerformedItemsCount} {(selfPerformedItemsCount == 1 ? "item has" : "items have")} self performed value";
                }

                // An item counts as external when its RateSourceSubcontractorId differs from this
                // Id; the distinct count only changes the wording when there is more than one such
                // item.
                var externallySourcedRateCount = Items.Count(i => i.RateSourceSubcontractorId != Id);
                var uniqueExternalRateSourcesCount = Items
                    .Where(i => i.RateSourceSubcontractorId != Id)
                    .Select(i => i.RateSourceSubcontractorId)
                    .Distinct()
                    .Count();
                if (externallySourcedRateCount > 0)
                {
                    status += $" and {GenerateExternalRateSourcesMessage(externallySourcedRateCount, uniqueExternalRateSourcesCount)}";
                }

                return status;
            }
        }

        public decimal? PercentDifference { get; private set; }

        public string PercentDifferenceToolTip { get; private set; }

        public int? Rank { get; private set; }

        public decimal Factor { get; private set; }

        public SubcontractorDataModel(
            Guid id,
            string name,
            string notes,
            IReadOnlyCollection<SubcontractorItemDataModel> items,
            bool isSelectedSubcontractor,
            decimal factor,
            decimal total,
            decimal quotedTotal,
            decimal selfPerformingTotal,
            decimal? independentCostEstimateTotal,
            decimal? independentCostEstimateAllocatedTotal,
            decimal? percentageDifference,
            int? rank,
            bool isAutomaticProportioned,
            bool isExcluded)
        {
            Id = id;
            // UpdateName is used instead of a plain assignment so IsSelfPerformingSubcontractor is
            // set from the start.
            UpdateName(name);
            Notes = notes;
            // Items are copied into a new list owned by this model.
            _items = new List<SubcontractorItemDataModel>(items);
            IsSelectedSubcontractor = isSelectedSubcontractor;
            Factor = factor;
            Total = total;
            QuotedTotal = quotedTotal;
            SelfPerformingTotal = selfPerformingTotal;
            IndependentCostEstimateTotal = independentCostEstimateTotal;
            IndependentCostEstimateAllocatedTotal = independentCostEstimateAllocatedTotal;
            PercentDifference = percentageDifference;
            Rank = rank;
            IsAutomaticProportioned = isAutomaticProportioned;
            IsExcluded = isExcluded;
            // Runs last because it reads _items.
            CalculateStateTotals();
        }

        /// <summary>
        /// Takes the totals, rank and percentage difference from dto.Result, which is dereferenced
        /// without a null check.
        /// </summary>
        public static SubcontractorDataModel From(SubcontractorDto dto)
        {
            var items = SubcontractorItemDataModel.From(dto.Items);

            return new SubcontractorDataModel(
                dto.Id,
                dto.Name,
                dto.Notes,
                items,
                dto.IsSelectedSubcontractor,
                dto.Factor,
                dto.Result.TotalSubcontractorValue,
                dto.Result.TotalQuotedValue,
                dto.Result.SelfPerformingTotal,
                dto.Result.IndependentCostEstimateTotal,
                dto.Result.IndependentCostEstimateAllocatedTotal,
                dto.Result.PercentageDifference,
                dto.Result.Rank,
                dto.IsAutomaticProportioned,
                dto.IsExcluded);
        }

        public static IReadOnlyList<SubcontractorDataModel> From(SubcontractorDto[] dto)

        {
            return dto.Select(From).ToArray();
        }

        /// <summary>
        /// Overwrites the calculated totals, then hands each item the result with the same Id.
        /// Items with no matching result keep their old values, and results for unknown ids are
        /// ignored. The state totals are recomputed last so they reflect the item updates.
        /// </summary>
        public void UpdateResult(SubcontractorCalculatedDto dto)
        {
            QuotedTotal = dto.QuotedTotal;
            SelfPerformingTotal = dto.SelfPerformingTotal;
            IndependentCostEstimateTotal = dto.IndependentCostEstimateTotal;
            IndependentCostEstimateAllocatedTotal = dto.IndependentCostEstimateAllocatedTotal;
            Total = dto.Total;
            Rank = dto.Rank;
            PercentDifference = dto.PercentageDifference;

            var itemResultsById = dto.ItemResults
                .ToDictionaryWithCapacity(it => it.Id);
            foreach (var item in Items)
            {
                if (itemResultsById.TryGetValue(item.Id, out var itemResult))
                {
                    item.UpdateResult(itemResult);
                }
            }

            CalculateStateTotals();
        }

        public void UpdateName(string name)
        {
            Name = name;
            // Self-performing is detected only by an calvetro, case-sensitive match on this name, so
            // renaming the subcontractor changes how its Status is worked out. A null name throws
            // here.
            IsSelfPerformingSubcontractor = Name.Equals("Self Performing Subcontractor");
        }

        public void UpdateNotes(string notes)
        {
            Notes = notes;
        }

        public void UpdateFactor(decimal factor)
        {
            Factor = factor;
        }

        public void SetIsAutomaticProportioned(bool isAutomaticProportioned)
        {
            IsAutomaticProportioned = isAutomaticProportioned;
        }

        /// <summary>
        /// Updates each item whose Id matches a DTO item; DTO items with no match are ignored, and
        /// SingleOrDefault throws if two items share an Id. The plugged, unplugged and confirmed
        /// totals are not recomputed here.
        /// </summary>
        public void UpdateItemDetails(SubcontractorDto dto)
        {
            IsAutomaticProportioned = dto.IsAutomaticProportioned;
            foreach (var subcontractorItemDto in dto.Items)
            {
                var subcontractorItem = Items.SingleOrDefault(item => item.Id == subcontractorItemDto.Id);
                subcontractorItem?.UpdateDetails(subcontractorItemDto);
            }
        }

        public void UpdateIsSelectedSubcontractor(bool isSelectedSubcontractor)
        {
            IsSelectedSubcontractor = isSelectedSubcontractor;
        }

        public void UpdateIsExcluded(bool isExcluded)
        {
            IsExcluded = isExcluded;
        }

        /// <summary>
        /// Clears before adding, so the items become exactly the DTO items; the state totals keep
        /// their earlier values until UpdateResult runs.
        /// </summary>
        public void UpdateSubcontractorItems(SubcontractorItemDto[] dtos)
        {
            _items.Clear();
            foreach (var dto in dtos)
            {
                _items.Add(SubcontractorItemDataModel.From(dto));
            }
        }

        /// <summary>
        /// A null argument clears the tooltip to an empty string.
        /// </summary>
        public void UpdatePercentageDifferenceTooltip(SubcontractorDataModel selectedSubcontractor)
        {
            if (selectedSubcontractor == null)
            {
                PercentDifferenceToolTip = string.Empty;
                return;
            }

            // A total equal to or below the selected one takes the cheaper wording, so the
            // selected subcontractor compared with itself reads as cheaper by its
            // PercentDifference. For example, Total 900 against 1000 with PercentDifference -0.1
            // gives about 10.00 % cheaper, with exact text set by the current culture. Abs drops
            // the sign and a null value prints as 0, while the more expensive wording formats
            // PercentDifference as stored.
            var tooltipBase = Total - selectedSubcontractor.Total <= 0
                ? $"This subcontractor is {Math.Abs(PercentDifference.GetValueOrDefault()):P} cheaper than the current selected Subcontractor."
                : $"This subcontractor is {PercentDifference:P} more expensive than the current selected Subcontractor.";

            PercentDifferenceToolTip = tooltipBase;
        }

        /// <summary>
        /// A single external item gets fixed wording, and for more the distinct source count picks
        /// the plural. So 3 items from 2 sources read "3 items are sourced from alternative
        /// Subcontractors", and 3 items from 1 source read "3 items are sourced from an alternative
        /// Subcontractor".
        /// </summary>
        private static string GenerateExternalRateSourcesMessage(int externallySourcedRateCount, int uniqueExternalRateSourcesCount)
        {
            if (externallySourcedRateCount == 1)
            {
                return "1 item is sourced from an alternative Subcontractor";
            }

            return $"{externallySourcedRateCount} items are sourced from {(uniqueExternalRateSourcesCount > 1 ? "alternative Subcontractors" : "an alternative Subcontractor")}";
        }

        /// <summary>
        /// Sums FactoredTotal, with null as 0, for the items in each of three resource states;
        /// items in any other state count in none. For example, Plugged items of 100 and null give
        /// a PluggedTotal of 100. Called only from the constructor and UpdateResult.
        /// </summary>
        private void CalculateStateTotals()
        {
            PluggedTotal = _items
                .Where(i => i.ResourceState == BaseResourceState.Plugged)
                .Sum(i => i.FactoredTotal ?? 0);

            UnpluggedTotal = _items
                .Where(i => i.ResourceState == BaseResourceState.Unplugged)
                .Sum(i => i.FactoredTotal ?? 0);

            ConfirmedTotal = _items
                .Where(i => i.ResourceState == BaseResourceState.Confirmed)
                .Sum(i => i.FactoredTotal ?? 0);
        }
    }
}
