/*
 * Turns a spread-allocations report DTO into an array of item report models, one per item, each
 * with its own array of child allocation rows. The public method checks the item list with
 * IsNullOrEmpty and passes it to the first MapItems overload. That overload can drop items that
 * have no allocations, copies the item fields and turns the weighting mode into its description
 * text. The child overload returns either one placeholder row, or a bold heading row followed by
 * the allocations sorted by line number. No state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.AllocatedItemFocus;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class AllocatedItemFocusSpreadAllocationsReportModelFactory : IAllocatedItemFocusSpreadAllocationsReportModelFactory
    {
        /// <summary>
        /// Returns an empty array rather than null when the DTO has no items.
        /// </summary>
        public AllocatedItemFocusSpreadAllocationsItemReportModel[] CreateAllocatedItemFocusSpreadAllocationsItemModels(AllocatedItemFocusSpreadAllocationsReportDto dto, bool onlyShowAllocatedItems)
        {
            var result = new List<AllocatedItemFocusSpreadAllocationsItemReportModel>();
            if (!dto.Items.IsNullOrEmpty())
            {
                result.AddRange(MapItems(dto.Items, onlyShowAllocatedItems));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Maps the top-level items in input order; the child rows of each item come from the
        /// overload below, which is chosen by the child DTO parameter type.
        /// </summary>
        private static AllocatedItemFocusSpreadAllocationsItemReportModel[] MapItems(IEnumerable<AllocatedItemFocusSpreadAllocationItemDto> items, bool onlyShowAllocatedItems)
        {
            var result = new List<AllocatedItemFocusSpreadAllocationsItemReportModel>();
            foreach (var dto in items)
            {
                // With onlyShowAllocatedItems set, an item whose Allocations fail the
                // IsNullOrEmpty check is left out entirely. Otherwise the item is kept: a null
                // Allocations is replaced with an empty sequence, so it still gets the placeholder
                // row.
                if (onlyShowAllocatedItems && dto.Allocations.IsNullOrEmpty())
                {
                    continue;
                }

                result.Add(new AllocatedItemFocusSpreadAllocationsItemReportModel
                {
                    LineNumber = dto.LineNumber,
                    ItemNumber = dto.ItemNumber,
                    Description = dto.Description,
                    Unit = dto.Unit,
                    Quantity = dto.Quantity,
                    EstimatedRate = dto.EstimatedRate,
                    EstimatedTotal = dto.EstimatedTotal,
                    TotalAllocatedValue = dto.TotalAllocatedValue,
                    TotalAllocatedPercentage = dto.TotalAllocatedPercentage,
                    WeightingMode = dto.WeightingMode.ToDescription(),
                    IsHiddenDirectCostItem = dto.IsHiddenDirectCostItem,
                    Allocations = MapItems(dto.Allocations ?? Enumerable.Empty<AllocatedItemFocusSpreadAllocationsChildItemDto>()),
                    IsBold = dto.IsBold,
                    IsItalics = dto.IsItalics,
                    IsUnderlined = dto.IsUnderlined
                });
            }

            return result.ToArray();
        }

        /// <summary>
        /// Always returns at least one row, so a report item never shows an empty allocation block.
        /// </summary>
        private static AllocatedItemFocusSpreadAllocationsChildItemReportModel[] MapItems(IEnumerable<AllocatedItemFocusSpreadAllocationsChildItemDto> items)
        {
            var hasAllocations = items.Any();
            var result = new List<AllocatedItemFocusSpreadAllocationsChildItemReportModel>();
            if (!hasAllocations)
            {
                // With no allocations, the item's only child row carries just this description and
                // leaves every numeric field at its default.
                const string message = "No Spread Allocations";
                return new[] { new AllocatedItemFocusSpreadAllocationsChildItemReportModel { Description = message } };
            }
            result.Add(new AllocatedItemFocusSpreadAllocationsChildItemReportModel { Description = "This item is allocated to:", IsBold = true });
            // OrderBy is a stable sort, so allocations that share a line number keep their input
            // order.
            result.AddRange(items.OrderBy(i => i.LineNumber).Select(i => new AllocatedItemFocusSpreadAllocationsChildItemReportModel
            {
                LineNumber = i.LineNumber,
                ItemNumber = i.ItemNumber,
                Description = i.Description,
                Unit = i.Unit,
                Quantity = i.Quantity,
                EstimatedRate = i.EstimatedRate,
                EstimatedTotal = i.EstimatedTotal,
                AllocatedPercentage = i.AllocatedPercentage,
                AllocatedValue = i.AllocatedValue,
                IsItalics = i.IsItalics,
                IsBold = i.IsBold,
                IsUnderlined = i.IsUnderlined,
                Highlight = i.Highlight,
                IsInvalid = i.IsInvalid
            }).ToArray());

            return result.ToArray();
        }
    }
}
