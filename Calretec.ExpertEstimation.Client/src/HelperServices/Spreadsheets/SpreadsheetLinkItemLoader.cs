/*
 * Turns the links between project elements and named spreadsheet cells into pane rows for a set of
 * spreadsheet ids. CreateLinkItemsForSpreadsheets first matches the ids to the project's loaded
 * spreadsheets and builds a NamedCellLookup of their named cell values. Every later step asks that
 * lookup whether a link's cell exists and what it holds. Global defines and resource base and sell
 * rates come from the client providers. One server query then returns the managed define links,
 * and AddManagedDefineItems turns them into rows per category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.HelperServices.Spreadsheets
{
    /// <summary>
    /// Builds the rows of the spreadsheets properties pane: the global defines and base resource
    /// rates linked to a named cell of the given spreadsheets (from the client's loaded defines and
    /// resources) and the managed defines linked to them (asked of the server). Each row pairs the
    /// element's value with the named cell's current value. A link whose named cell is no longer in
    /// its spreadsheet is left out (the project messages report those broken links).
    /// </summary>
    public class SpreadsheetLinkItemLoader : ISpreadsheetLinkItemLoader
    {
        /// <summary>
        /// Sits between the element type description and each non-empty name in the text
        /// DisplayName builds.
        /// </summary>
        private const string Separator = " / ";

        private readonly IProjectAttachmentsProvider _projectAttachmentsProvider;
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        private readonly IResourceProvider _resourceProvider;
        private readonly IManagedDefineChecksQueryService _managedDefineChecksQueryService;

        public SpreadsheetLinkItemLoader(
            IProjectAttachmentsProvider projectAttachmentsProvider,
            IGlobalDefinesProvider globalDefinesProvider,
            IResourceProvider resourceProvider,
            IManagedDefineChecksQueryService managedDefineChecksQueryService)
        {
            _projectAttachmentsProvider = projectAttachmentsProvider;
            _globalDefinesProvider = globalDefinesProvider;
            _resourceProvider = resourceProvider;
            _managedDefineChecksQueryService = managedDefineChecksQueryService;
        }

        public IEnumerable<SpreadsheetPropertiesItemBaseViewModel> CreateLinkItemsForSpreadsheets(IEnumerable<Guid> spreadsheetIds)
        {
            // The set makes each membership test in the filter below constant time and folds
            // repeated ids in the argument into one.
            var ids = new HashSet<Guid>(spreadsheetIds);
            // Grouping by id before ToDictionary keeps the first spreadsheet of any id the
            // provider lists twice, where ToDictionary alone would throw on the repeated key; ids
            // with no loaded spreadsheet drop out here.
            var spreadsheets = _projectAttachmentsProvider.Spreadsheets
                .Where(s => ids.Contains(s.Id))
                .GroupBy(s => s.Id)
                .ToDictionary(g => g.Key, g => g.First());
            // When none of the ids matches a loaded spreadsheet there are no cells to look up, so
            // the method returns before the server is queried.
            if (spreadsheets.Count == 0)
            {
                return Enumerable.Empty<SpreadsheetPropertiesItemBaseViewModel>();
            }

            var items = new List<SpreadsheetPropertiesItemBaseViewModel>();
            var cells = new NamedCellLookup(spreadsheets);

            // Loops over an array taken from the defines; a define whose spreadsheet is not among
            // the selected ones, or whose named reference is missing from it, fails TryGet and
            // gets no row.
            foreach (var define in _globalDefinesProvider.Defines.ToArray())
            {
                if (cells.TryGet(define.SpreadsheetId, define.SpreadsheetNamedReference, out var sheetName, out var cellValue))
                {
                    items.Add(new GlobalDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.GlobalDefine, define.Name),
                        define.SpreadsheetId, sheetName, define.SpreadsheetNamedReference, define.Value, cellValue, define.Name));
                }
            }

            foreach (var resource in _resourceProvider.GetLocalResources())
            {
                var baseRateCell = resource.BaseRateExcelCellIdentifier;
                // A resource can carry a base rate link, a sell rate link, both or neither; the
                // static TryGet turns a null cell identifier into a miss, so each link gives its
                // own row or none.
                if (TryGet(cells, baseRateCell, out var baseSheetName, out var baseCellValue))
                {
                    // A resource without a base rate shows 0 beside the cell value through
                    // GetValueOrDefault; the sell rate row below does the same.
                    items.Add(new BaseResourceBaseRateItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.BaseResourceBaseRate, resource.Name),
                        baseRateCell.AttachmentId, baseSheetName, baseRateCell.NameCell, resource.BaseRate.GetValueOrDefault(), baseCellValue, resource.Id));
                }

                var sellRateCell = resource.SellRateExcelCellIdentifier;
                if (TryGet(cells, sellRateCell, out var sellSheetName, out var sellCellValue))
                {
                    items.Add(new BaseResourceSellRateItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.BaseResourceSellRate, resource.Name),
                        sellRateCell.AttachmentId, sellSheetName, sellRateCell.NameCell, resource.SellRate.GetValueOrDefault(), sellCellValue, resource.Id));
                }
            }

            // Only the ids that matched a loaded spreadsheet are sent, because links to any other
            // id could not be resolved by the lookup.
            var managedDefines = _managedDefineChecksQueryService.GetLinkedManagedDefineInformation(
                new CheckSpreadsheetLinkedManagedDefinesRequest { SpreadsheetIds = spreadsheets.Keys.ToList() });
            AddManagedDefineItems(items, cells, managedDefines);

            // Rows come in a fixed order: global defines, then each resource's base and sell rate
            // rows, then the managed define categories in the order AddManagedDefineItems walks
            // them.
            return items;
        }

        /// <summary>
        /// Each response list becomes rows of its own view model type, and the name parts and the
        /// pair of ids passed differ per category, so a new category needs its own loop. Entries
        /// whose cell misses in the lookup are skipped, as in the caller.
        /// </summary>
        private static void AddManagedDefineItems(List<SpreadsheetPropertiesItemBaseViewModel> items, NamedCellLookup cells, SpreadsheetLinkedManagedDefinesResponse response)
        {
            // These are shared by every loop as the out targets of TryGet. Each call overwrites
            // them, so a value never carries over from one entry to the next.
            string sheetName;
            decimal cellValue;

            foreach (var d in response.DirectCostManagedDefines)
            {
                if (cells.TryGet(d.SpreadsheetId, d.NamedCell, out sheetName, out cellValue))
                {
                    items.Add(new DirectCostManagedDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.DirectCostScheduleManagedDefine, "Line " + d.LineNumber, d.ManagedDefineName),
                        d.SpreadsheetId, sheetName, d.NamedCell, d.ManagedDefineValue, cellValue, d.Id, d.CostEstimateId, d.ManagedDefineName));
                }
            }

            foreach (var d in response.OverheadCostManagedDefines)
            {
                if (cells.TryGet(d.SpreadsheetId, d.NamedCell, out sheetName, out cellValue))
                {
                    items.Add(new OverheadCostManagedDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.OverheadCostScheduleManagedDefine, "Line " + d.LineNumber, d.ManagedDefineName),
                        d.SpreadsheetId, sheetName, d.NamedCell, d.ManagedDefineValue, cellValue, d.Id, d.CostEstimateId, d.ManagedDefineName));
                }
            }

            foreach (var d in response.GroupResourceManagedDefines)
            {
                if (cells.TryGet(d.SpreadsheetId, d.NamedCell, out sheetName, out cellValue))
                {
                    items.Add(new GroupResourceManagedDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.GroupResourceManagedDefine, d.Name, d.ManagedDefineName),
                        d.SpreadsheetId, sheetName, d.NamedCell, d.ManagedDefineValue, cellValue, d.Id, d.CostEstimateId, d.ManagedDefineName));
                }
            }

            foreach (var d in response.QuotationComparisonManagedDefines)
            {
                if (cells.TryGet(d.SpreadsheetId, d.NamedCell, out sheetName, out cellValue))
                {
                    items.Add(new QuotationComparisonManagedDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.QuotationComparisonIndependentCostEstimateManagedDefine, d.QuotationComparisonName, d.QuoterName, d.ManagedDefineName),
                        d.SpreadsheetId, sheetName, d.NamedCell, d.ManagedDefineValue, cellValue, d.QuotationComparisonId, d.QuoterId, d.ManagedDefineName));
                }
            }

            foreach (var d in response.SubcontractorIndependentManagedDefines)
            {
                if (cells.TryGet(d.SpreadsheetId, d.NamedCell, out sheetName, out cellValue))
                {
                    items.Add(new SubcontractorIndependentCostEstimateManagedDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.SubcontractorIndependentManagedDefine, d.SubcontractorComparisonName, d.SubcontractorName, d.ManagedDefineName),
                        d.SpreadsheetId, sheetName, d.NamedCell, d.ManagedDefineValue, cellValue, d.SubcontractorId, d.SubcontractorComparisonId, d.ManagedDefineName));
                }
            }

            foreach (var d in response.SubcontractorItemManagedDefines)
            {
                if (cells.TryGet(d.SpreadsheetId, d.NamedCell, out sheetName, out cellValue))
                {
                    items.Add(new SubcontractorItemCostEstimateManagedDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.SubcontractorItemManagedDefine, d.SubcontractorComparisonName, d.SubcontractorName, d.ManagedDefineName),
                        d.SpreadsheetId, sheetName, d.NamedCell, d.ManagedDefineValue, cellValue, d.SubcontractorId, d.SubcontractorComparisonItemId, d.ManagedDefineName));
                }
            }

            foreach (var d in response.MatrixItemManagedDefines)
            {
                if (cells.TryGet(d.SpreadsheetId, d.NamedCell, out sheetName, out cellValue))
                {
                    items.Add(new MatrixCostEstimateTemplateManagedDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.MatrixItemCostEstimateTemplateManagedDefine, d.MatrixName, d.CostEstimateTemplateName, d.ManagedDefineName),
                        d.SpreadsheetId, sheetName, d.NamedCell, d.ManagedDefineValue, cellValue, d.CostEstimateTemplateId, d.MatrixId, d.ManagedDefineName));
                }
            }

            foreach (var d in response.ResourceCalculationSheetManagedDefines)
            {
                if (cells.TryGet(d.SpreadsheetId, d.NamedCell, out sheetName, out cellValue))
                {
                    items.Add(new ResourceCalculationSheetManagedDefineItemViewModel(
                        DisplayName(SpreadsheetLinkElementType.ResourceCalculationSheetManagedDefine, d.CalculationSheetName, d.ManagedDefineName),
                        d.SpreadsheetId, sheetName, d.NamedCell, d.ManagedDefineValue, cellValue, d.CalculationSheetId, d.TemplateId, d.ManagedDefineName));
                }
            }
        }

        /// <summary>
        /// Guards the resource links, whose cell identifier may be null; the out values are set
        /// first because C# requires them to be assigned on the short-circuit path as well.
        /// </summary>
        private static bool TryGet(NamedCellLookup cells, ExcelCellIdentifier cell, out string spreadsheetName, out decimal value)
        {
            spreadsheetName = null;
            value = 0m;
            return cell != null && cells.TryGet(cell.AttachmentId, cell.NameCell, out spreadsheetName, out value);
        }

        /// <summary>
        /// Module name / table or item name / define name, as shown in the pane and its tooltip.
        /// </summary>
        private static string DisplayName(SpreadsheetLinkElementType type, params string[] names)
        {
            // Null or empty names are dropped before the join, so no empty part appears: the names
            // "Crew A", null and "Rate" give the type description followed by " / Crew A / Rate".
            return string.Join(Separator, new[] { type.GetDescription() }.Concat(names.Where(n => !string.IsNullOrEmpty(n))));
        }

        /// <summary>
        /// The named cells of the selected spreadsheets, by spreadsheet id and cell name.
        /// </summary>
        private sealed class NamedCellLookup
        {
            /// <summary>
            /// Supplies the spreadsheet names for matched cells; it has the same keys as _cells,
            /// which is built from it.
            /// </summary>
            private readonly Dictionary<Guid, SpreadsheetDataModel> _spreadsheets;
            /// <summary>
            /// For each spreadsheet id, a map from a cell name to that cell's decimal value.
            /// </summary>
            private readonly Dictionary<Guid, Dictionary<string, decimal>> _cells;

            public NamedCellLookup(Dictionary<Guid, SpreadsheetDataModel> spreadsheets)
            {
                _spreadsheets = spreadsheets;
                // A name that occurs more than once in one spreadsheet keeps the value of its
                // first cell; names are compared with the default string comparer, so case counts.
                _cells = spreadsheets.ToDictionary(
                    kvp => kvp.Key,
                    kvp => kvp.Value.NamedCells.GroupBy(c => c.Name).ToDictionary(g => g.Key, g => g.First().Value));
            }

            public bool TryGet(Guid spreadsheetId, string namedCell, out string spreadsheetName, out decimal value)
            {
                spreadsheetName = null;
                value = 0m;
                // Each test rules out one kind of miss: no cell name, a spreadsheet outside the
                // selection, or a name not in that spreadsheet. A failed dictionary lookup leaves
                // value at 0.
                if (string.IsNullOrEmpty(namedCell)
                    || !_cells.TryGetValue(spreadsheetId, out var cells)
                    || !cells.TryGetValue(namedCell, out value))
                {
                    return false;
                }

                // The indexer cannot miss here, since _cells and _spreadsheets have the same keys.
                spreadsheetName = _spreadsheets[spreadsheetId].Name;
                return true;
            }
        }
    }
}
