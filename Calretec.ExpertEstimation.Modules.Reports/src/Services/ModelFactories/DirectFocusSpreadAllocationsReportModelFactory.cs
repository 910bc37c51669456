/*
 * Turns a direct-focus spread allocations report DTO into flat report model arrays. Top-level
 * items are kept only when they have allocations, and each kept item gets its allocations as child
 * rows: a fixed bold header row first, then the allocations sorted. The two MapItems overloads are
 * chosen by the element type of their argument, so the parent mapping calls the child mapping
 * through the same name.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.DirectFocus;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class DirectFocusSpreadAllocationsReportModelFactory : IDirectFocusSpreadAllocationsReportModelFactory
    {
        /// <summary>
        /// A null or empty Items collection yields an empty array rather than null, so callers can
        /// iterate the result without a check.
        /// </summary>
        public DirectFocusSpreadAllocationsItemReportModel[] CreateDirectFocusSpreadAllocationsItemModels(DirectFocusSpreadAllocationsReportDto dto)
        {
            List<DirectFocusSpreadAllocationsItemReportModel> result = new List<DirectFocusSpreadAllocationsItemReportModel>();

            if (!dto.Items.IsNullOrEmpty())
            {
                result.AddRange(MapItems(dto.Items));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Preserves input order of items, and an item whose Allocations is null or empty is left
        /// out entirely, so the output can be shorter than the input.
        /// </summary>
        private static DirectFocusSpreadAllocationsItemReportModel[] MapItems(
            IEnumerable<DirectFocusSpreadAllocationsItemDto> items)
        {
            List<DirectFocusSpreadAllocationsItemReportModel> result =
                new List<DirectFocusSpreadAllocationsItemReportModel>();

            foreach (DirectFocusSpreadAllocationsItemDto item in items)
            {
                if (!item.Allocations.IsNullOrEmpty())
                {
                    result.Add(new DirectFocusSpreadAllocationsItemReportModel()
                    {
                        LineNumber = item.LineNumber,
                        ItemNumber = item.ItemNumber,
                        Description = item.Description,
                        Unit = item.Unit,
                        Quantity = item.Quantity,
                        EstimatedRate = item.EstimatedRate,
                        EstimatedTotal = item.EstimatedTotal,
                        TotalAllocatedValue = item.TotalAllocatedValue,
                        Allocations = MapItems(item.Allocations),
                        IsBold = item.IsBold,
                        IsUnderlined = item.IsUnderlined,
                        IsItalics = item.IsItalics,
                        IsInvalid = item.IsInvalid,

                    });
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns allocation count plus one rows, because the header row is always present
        /// whenever this overload is called.
        /// </summary>
        private static DirectFocusSpreadAllocationsChildItemReportModel[] MapItems(
            IEnumerable<DirectFocusSpreadAllocationsChildItemDto> items)
        {
            // The header row carries only a description and bold flag, with every numeric field
            // left at its default.
            List<DirectFocusSpreadAllocationsChildItemReportModel> result =
                new List<DirectFocusSpreadAllocationsChildItemReportModel>()
                {
                    new DirectFocusSpreadAllocationsChildItemReportModel()
                    {
                        Description = "This item has an allocation of:",
                        IsBold = true
                    }
                };

            result.AddRange(items.OrderByDescending(i => i.IsHiddenDirectItem).ThenBy(i => i.LineNumber).Select(i =>
                new DirectFocusSpreadAllocationsChildItemReportModel()
                {
                    LineNumber = i.LineNumber,
                    ItemNumber = i.ItemNumber,
                    Description = i.Description,
                    Unit = i.Unit,
                    Quantity = i.Quantity,
                    EstimatedRate = i.EstimatedRate,
                    EstimatedTotal = i.EstimatedTotal,
                    AllocatedPercentage = i.AllocatedPercentage,
                    AllocationValue = i.AllocationValue,
                    IsHiddenDirectItem = i.IsHiddenDirectItem,
                    IsBold = i.IsBold,
                    IsItalics = i.IsItalics,
                    IsUnderlined = i.IsUnderlined,
                    Highlight = i.Highlight,
                }).ToArray());

            return result.ToArray();
        }
    }
}
