/*
 * Builds the export project's direct and overhead cost schedules from the imported schedule items,
 * skipping items with a blank LineNo. The direct pass runs first because it fills
 * directItemIdLookup (trimmed UniqueId to line number), which hidden-item allocations and every
 * overhead item mapping then read. Each pass creates item notes keyed by line number, maps the
 * items, links them to their notes and then works out parent/child links from line order,
 * reporting problems as warnings instead of failing. itemMappingLookup is shared by both passes
 * and cleared between them, and user columns and takeoff sets are handled last, over both
 * schedules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Mappers;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Handlers
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:File may only contain a single class", Justification = "Reviewed.")]
    public class ScheduleItemsHandler : IHandler
    {
        private readonly ICostScheduleItemMapper _costScheduleItemMapper;
        private readonly ISpreadGroupListMapper _spreadGroupListMapper;
        private readonly ITakeoffSetMapper _takeoffSetMapper;
        private const string Direct = "Direct";
        private const string Overhead = "Overhead";
        /// <summary>
        /// These are the RollUp codes this handler acts on: 1 marks a parent line and 2 a child
        /// line, and any other value is treated as neither.
        /// </summary>
        private const int ParentType = 1;
        private const int ChildType = 2;

        public ScheduleItemsHandler(
            ICostScheduleItemMapper costScheduleItemMapper,
            ISpreadGroupListMapper spreadGroupListMapper,
            ITakeoffSetMapper takeoffSetMapper)
        {
            _costScheduleItemMapper = costScheduleItemMapper;
            _spreadGroupListMapper = spreadGroupListMapper;
            _takeoffSetMapper = takeoffSetMapper;
        }

        public int Order => HandlerOrder.ScheduleItems;

        public void Handle(IVOProject voproject, ImportResult result)
        {
            // This is a deferred query, re-run each time it is enumerated below; dropping blank
            // line numbers also keeps them away from the int.Parse in CreateAndMapItemNotes.
            var items = voproject.ScheduleItems
                .Where(i => !string.IsNullOrWhiteSpace(i.LineNo));

            result.Project.SpreadGroupList = _spreadGroupListMapper.Map(voproject);

            // Maps each source item to its export model for the schedule being built; it is filled
            // inside the Select lambdas, so it is only complete after ToArray runs.
            var itemMappingLookup = new Dictionary<VOScheduleItem, CostScheduleItemExportModel>();
            // Maps trimmed direct UniqueId to line number; Add throws ArgumentException if two
            // direct items share a trimmed id.
            var directItemIdLookup = new Dictionary<string, int>();

            // Notes are created before the items are mapped so their ids are ready to link as each
            // item is produced.
            var directNoteIdsByLineNumber =
                CreateAndMapItemNotes(items.Where(i => i.IsDirect && i.ItemNote.IsNotNullOrWhiteSpace()), result, isDirect: true);

            result.Project.DirectCostSchedule = new CostScheduleExportModel
            {
                Items = items
                    .Where(i => i.IsDirect)
                    .Select(i =>
                    {
                        var costScheduleItemExportModel = _costScheduleItemMapper.MapDirectItem(i, result);
                        // An item links to at most one note, found by matching the mapped
                        // LineNumber against the number parsed from the note's LineNo.
                        if (directNoteIdsByLineNumber.ContainsKey(costScheduleItemExportModel.LineNumber))
                        {
                            costScheduleItemExportModel.LinkedItemNoteIds =
                            [
                                directNoteIdsByLineNumber[costScheduleItemExportModel.LineNumber]
                            ];
                        }

                        itemMappingLookup[i] = costScheduleItemExportModel;

                        directItemIdLookup.Add(i.UniqueId.Trim(), costScheduleItemExportModel.LineNumber);

                        return costScheduleItemExportModel;
                    })
                    .ToArray()
            };

            // This runs after ToArray has forced the direct pass, so both lookups are complete;
            // only hidden direct items receive specific allocations.
            ProcessHiddenIncludedSpreadAllocations(itemMappingLookup, directItemIdLookup);

            ProcessParentChildRelationship(itemMappingLookup, result, isDirect: true);

            // Emptied so the overhead parent/child pass sees only overhead lines;
            // directItemIdLookup is kept because overhead mapping reads it.
            itemMappingLookup.Clear();

            var overheadNoteIdsByLineNumber =
                CreateAndMapItemNotes(items.Where(i => !i.IsDirect && i.ItemNote.IsNotNullOrWhiteSpace()), result, isDirect: false);

            result.Project.OverheadCostSchedule = new CostScheduleExportModel
            {
                Items = items
                    .Where(i => !i.IsDirect)
                    .Select(i =>
                    {
                        // Overhead mapping is given the finished direct id lookup, which is why
                        // the direct schedule must be built first.
                        var costScheduleItemExportModel = _costScheduleItemMapper.MapOverheadItem(i, result, directItemIdLookup);

                        if (overheadNoteIdsByLineNumber.ContainsKey(costScheduleItemExportModel.LineNumber))
                        {
                            costScheduleItemExportModel.LinkedItemNoteIds =
                            [
                                overheadNoteIdsByLineNumber[costScheduleItemExportModel.LineNumber]
                            ];
                        }

                        itemMappingLookup[i] = costScheduleItemExportModel;

                        return costScheduleItemExportModel;
                    })
                    .ToArray()
            };

            ProcessParentChildRelationship(itemMappingLookup, result, isDirect: false);
            // This runs only after both schedules exist, since user columns are made consistent
            // across direct and overhead lines together.
            ProcessUserDefineColumns(result);

            // Takeoff sets are mapped from the same filtered items, which re-enumerates the
            // deferred query once more.
            _takeoffSetMapper.Map(items, result);
        }

        private IDictionary<int, Guid> CreateAndMapItemNotes(IEnumerable<VOScheduleItem> items, ImportResult result, bool isDirect)
        {
            // Keys are LineNo with every "OH" removed and then trimmed, e.g. "OH 12" becomes " 12"
            // and then 12. A non-numeric remainder throws FormatException, and two items with the
            // same number make ToDictionary throw ArgumentException.
            var notes = items.ToDictionary(k => int.Parse(k.LineNo.Replace("OH", string.Empty).Trim()), v => v.ItemNote);

            var notesIdLookup = new Dictionary<int, Guid>();
            var exportModelNotes = new List<ItemNoteExportModel>();

            // Notes already on the project, such as those from the direct call, are copied first
            // so the reassignment below adds to them instead of replacing them.
            if (!result.Project.ItemNotes.Notes.IsNullOrEmpty())
            {
                exportModelNotes.AddRange(result.Project.ItemNotes.Notes);
            }

            foreach (var note in notes)
            {
                var itemNoteExportModel = new ItemNoteExportModel
                {
                    Id = Guid.NewGuid(),
                    Title = $@"{(isDirect ? Direct : Overhead)} Schedule Note - Line {note.Key}",
                    Content = note.Value.ToRichTextFormatString(),
                    Priority = 0,
                    Created = DateTime.Now,
                    CreatedBy = @"Imported From .ee3 file"
                };

                exportModelNotes.Add(itemNoteExportModel);
                // Records line number to note id, which Handle uses to set each item's
                // LinkedItemNoteIds.
                notesIdLookup.Add(note.Key, itemNoteExportModel.Id);
            }

            result.Project.ItemNotes.Notes = exportModelNotes.ToArray();

            return notesIdLookup;
        }

        private void ProcessUserDefineColumns(ImportResult result)
        {
            // Union also drops lines that compare equal under the default comparer; the result is
            // deferred and re-evaluated by each call below.
            var scheduleLines = result.Project.DirectCostSchedule.Items.Union(result.Project.OverheadCostSchedule.Items);

            GenerateUserColumnIfExists("Item Sort 1", "ItemSort1", scheduleLines, result.Project);
            GenerateUserColumnIfExists("Item Sort 2", "ItemSort2", scheduleLines, result.Project);
            GenerateUserColumnIfExists("Item Sort 3", "ItemSort3", scheduleLines, result.Project);
            GenerateUserColumnIfExists("Item Grouping", "ItemGrouping", scheduleLines, result.Project);
        }

        private void GenerateUserColumnIfExists(string columnNameToCreate, string reference, IEnumerable<CostScheduleItemExportModel> scheduleItems, ProjectExportModel project)
        {
            // A column is registered only when at least one line already has a value under that
            // name. Every line lacking it then gets an empty string, so all lines share the same
            // keys.
            if (scheduleItems.Any(i => i.UserColumnValues.ContainsKey(columnNameToCreate)))
            {
                project.ProjectUserDefinedColumns.ScheduleUserDefinedColumnExportModels.Add(new ProjectUserDefinedColumnExportModel
                {
                    Name = columnNameToCreate,
                    Reference = reference,
                    Description = string.Empty
                });

                scheduleItems.ForEach(item =>
                {
                    if (!item.UserColumnValues.ContainsKey(columnNameToCreate))
                    {
                        item.UserColumnValues[columnNameToCreate] = string.Empty;
                    }
                });
            }
        }

        /// <summary>
        /// Only entries that are both direct and hidden get specific allocations, resolved with the
        /// finished direct id lookup.
        /// </summary>
        private void ProcessHiddenIncludedSpreadAllocations(Dictionary<VOScheduleItem, CostScheduleItemExportModel> itemMappingLookup, Dictionary<string, int> directItemIdLookup)
        {
            itemMappingLookup
                .Where(i => i.Key.IsDirect && i.Value.IsHidden)
                .ForEach(i =>
                {
                    _costScheduleItemMapper.MapSpecificAllocations(i.Value, i.Key, directItemIdLookup);
                });
        }

        protected internal void ProcessParentChildRelationship(Dictionary<VOScheduleItem, CostScheduleItemExportModel> lookup, ImportResult result, bool isDirect)
        {
            var scheduleLineItems = lookup
                .OrderBy(i => i.Value.LineNumber)
                .ToArray();

            for (var i = 0; i < scheduleLineItems.Count(); i++)
            {
                var item = scheduleLineItems.ElementAt(i);

                if (item.Key.RollUp != ChildType)
                {
                    continue;
                }

                if (i == 0)
                {
                    result.Warnings.Add(@"The first {0} Cost Schedule Line cannot be a child item.".FormatWith(isDirect ? Direct : Overhead));
                    continue;
                }

                var previousItem = scheduleLineItems.ElementAt(i - 1);
                ProcessItem(item, previousItem, isDirect, result);
            }
        }

        private static void ProcessItem(
            KeyValuePair<VOScheduleItem, CostScheduleItemExportModel> item,
            KeyValuePair<VOScheduleItem, CostScheduleItemExportModel> previousItem,
            bool isDirect,
            ImportResult result)
        {
            var warningPreamble = @"The {0} Cost Schedule Line {1} cannot be child item as its "
                .FormatWith(isDirect ? Direct : Overhead, item.Value.LineNumber);

            switch (previousItem.Key.RollUp)
            {
                case ParentType:
                    if (IsParentValid(previousItem, result.Warnings, warningPreamble))
                    {
                        item.Value.ParentLineNumber = previousItem.Value.LineNumber;
                    }

                    break;
                case ChildType:
                    if (IsChildValid(previousItem, result.Warnings, warningPreamble))
                    {
                        item.Value.ParentLineNumber = previousItem.Value.ParentLineNumber;
                    }

                    break;
                // A child after a line that is neither parent nor child gets no parent, and only a
                // warning is added.
                default:
                    result.Warnings.Add(warningPreamble + @"previous line is not a parent or child item.");
                    break;
            }
        }

        /// <summary>
        /// A preceding child is usable only if its ParentLineNumber is set, and the current child
        /// then shares that same parent.
        /// </summary>
        private static bool IsChildValid(KeyValuePair<VOScheduleItem, CostScheduleItemExportModel> child, IList<string> warnings, string warningPreamble)
        {
            var isValid = true;

            if (child.Value.ParentLineNumber == null)
            {
                warnings.Add(warningPreamble + @"sibling is not a child item.");
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// A parent needs a non-zero Quantity and no Provisional Sum; Quantity is checked first, so
        /// at most one warning is added per rejection.
        /// </summary>
        private static bool IsParentValid(KeyValuePair<VOScheduleItem, CostScheduleItemExportModel> parent, IList<string> warnings, string warningPreamble)
        {
            var isValid = true;

            if (parent.Value.Quantity.IsNullOrZero())
            {
                warnings.Add(warningPreamble + @"parent has no Quantity set.");
                isValid = false;
            }
            else if (parent.Value.ProvisionalSum.IsNotNullOrZero())
            {
                warnings.Add(warningPreamble + @"parent is a Provisional Sum.");
                isValid = false;
            }

            return isValid;
        }
    }
}
