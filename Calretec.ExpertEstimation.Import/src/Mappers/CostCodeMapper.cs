/*
 * Turns legacy cost codes into code export models and links each one to resources, schedule items
 * and cost estimate lines. A resource is matched to a code when its MandCode equals the code's
 * CId. Schedule items and group resources are matched by parsing their packed array strings and
 * keeping entries that carry that CId. Direct schedule items produce allocation lists, while
 * overhead items produce dictionaries keyed by schedule line number. Resource names are resolved
 * through result.StubResourceIdByName, so that map must already be filled before this runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class CostCodeMapper : ICostCodeMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public CostCodeMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public CodeExportModel[] MapCostCodes(
            IEnumerable<VOCostCode> voCodes, IEnumerable<VOResource> voResources,
            IEnumerable<VOScheduleItem> voCostScheduleItems, ImportResult result)
        {
            var codeExportModels = new List<CodeExportModel>();

            // Maps each distinct MandCode to the trimmed names of the resources that carry it. The
            // inner Where scans voResources again for every distinct code.
            var resourceNameCostCodeIdsMap = voResources.Select(r => r.MandCode)
                .Distinct().ToDictionary(c => c, c => voResources.Where(r => r.MandCode == c)
                    .Select(r => r.ResName.Trim()).ToArray());
            foreach (var voCode in voCodes)
            {
                // Each code gets a new random Id, so the same input produces different ids on
                // every run.
                var resourceExportModel = new CodeExportModel
                {
                    Id = Guid.NewGuid(),
                    ParentLevelId = Guid.Empty,
                    Name = voCode.CCode,
                    Description = voCode.CDesc,
                    Unit = voCode.CUnit,
                    Quantity = voCode.CQty
                };

                // A code that no resource points at gets an empty array rather than null. Names
                // missing from StubResourceIdByName are left out without an error.
                var resourceNames = resourceNameCostCodeIdsMap.ContainsKey(voCode.CId) ? 
                    resourceNameCostCodeIdsMap[voCode.CId] : null;
                if (resourceNames == null || resourceNames.Length == 0)
                {
                    resourceExportModel.ResourceIds = new Guid[0];
                }
                else
                {
                    resourceExportModel.ResourceIds = resourceNames.Where(rn => result.StubResourceIdByName.ContainsKey(rn))
                        .Select(rn => result.StubResourceIdByName[rn])
                        .ToArray();
                }

                // Schedule items are split by IsDirect. Direct items feed the allocation list and
                // the per-line estimate models, while overhead items feed the two dictionaries.
                resourceExportModel.DirectScheduleItemAllocations = MapDirectScheduleItemAllocations(voCode,
                    voCostScheduleItems.Where(i => i.IsDirect));
                resourceExportModel.OverheadCostScheduleItems = MapScheduleItemAllocations(voCode,
                    voCostScheduleItems.Where(i => !i.IsDirect));

                resourceExportModel.DirectCostScheduleCostEstimateLines = MapDirectScheduleCostEstimateLines(voCode.CId,
                    voCostScheduleItems.Where(i => i.IsDirect))
                    .ToArray();
                resourceExportModel.OverheadCostScheduleCostEstimateLines = MapScheduleCostEstimateLines(voCode.CId,
                    voCostScheduleItems.Where(i => !i.IsDirect));
                resourceExportModel.GroupResourceCostEstimateLineAllocations = MapGroupResourceCostEstimateLines(voCode.CId,
                    voResources.Where(r => r.ResType == "G"), result.StubResourceIdByName);

                codeExportModels.Add(resourceExportModel);
                // Stores the link from the legacy CId to the new Id on the shared result.
                result.CodeIdsByVoCodeId.Add(voCode.CId, resourceExportModel.Id);
            }

            return codeExportModels.ToArray();
        }

        private CodeDirectScheduleItemAllocationExportModel[] MapDirectScheduleItemAllocations(
            VOCostCode voCostCode, IEnumerable<VOScheduleItem> scheduleItems)
        {
            var allocationExportModels = new List<CodeDirectScheduleItemAllocationExportModel>();

            foreach (var item in scheduleItems)
            {
                foreach (var ccx in _arrayParser(item.CostCode).Parse())
                {
                    if (ccx is object[] ccv && ccv.Count() >= 2 && ccv[0].AsInt() == voCostCode.CId)
                    {
                        allocationExportModels.Add(new CodeDirectScheduleItemAllocationExportModel
                        {
                            Id = Guid.NewGuid(),
                            ScheduleItemLineNumber = int.Parse(item.LineNo.Replace("OH", "").Trim()),
                            AllocatedPercentage = ccv[1].AsDecimal() / 100,
                            AllocationType = CodeAllocationType.CostAndIncome
                        });
                    }
                }
            }

            return allocationExportModels.ToArray();
        }

        /// <summary>
        /// Uses the same parsing as the direct case, but results are keyed by schedule line and
        /// summed. Example: entries [7, 30] and [7, 20] on item "OH3" for code 7 give {3: 0.5}. The
        /// line number is parsed before the code check, so a non-numeric LineNo throws even when no
        /// entry belongs to this code.
        /// </summary>
        private Dictionary<int, decimal> MapScheduleItemAllocations(VOCostCode voCostCode, IEnumerable<VOScheduleItem> scheduleItems)
        {
            var exportModels = new Dictionary<int, decimal>();

            foreach (var item in scheduleItems)
            {
                foreach (var ccx in _arrayParser(item.CostCode).Parse())
                {
                    if (ccx is object[] ccv && ccv.Count() >= 2)
                    {
                        var scheduleItemLineNumber = int.Parse(item.LineNo.Replace("OH", "").Trim());
                        var percentage = ccv[1].AsDecimal() / 100;
                        if (ccv[0].AsInt() == voCostCode.CId)
                        {
                            if (exportModels.ContainsKey(scheduleItemLineNumber))
                            {
                                exportModels[scheduleItemLineNumber] += percentage;
                            }
                            else
                            {
                                exportModels.Add(scheduleItemLineNumber, percentage);
                            }
                        }
                    }
                }
            }

            return exportModels;
        }

        /// <summary>
        /// Maps each overhead line number to the estimate lines in its Djc that are tied to this
        /// code. Items with no such lines are left out, and a LineNo that fails TryParse is
        /// skipped. Two items that parse to the same number make Add throw.
        /// </summary>
        private Dictionary<int, List<int>> MapScheduleCostEstimateLines(int codeId, IEnumerable<VOScheduleItem> scheduleItems)
        {
            var exportModels = new Dictionary<int, List<int>>();

            foreach(var scheduleItem in scheduleItems)
            {
                // LineNo may be in the format "OH" followed by the actual line number convert that to just the line number
                if (int.TryParse(scheduleItem.LineNo.Replace("OH", "").Trim(), out int lineNumber))
                {
                    var lineNumbers = MapAllocatedEstimateLines(codeId, scheduleItem.Djc);

                    if (lineNumbers.Any())
                    {
                        exportModels.Add(lineNumber, lineNumbers);
                        
                    }
                }
                
            }
            return exportModels;
        }

        private IEnumerable<CodeDirectScheduleCostEstimateLineAllocationExportModel> MapDirectScheduleCostEstimateLines(int codeId, IEnumerable<VOScheduleItem> scheduleItems)
        {
            var exportModels = new List<CodeDirectScheduleCostEstimateLineAllocationExportModel>();

            foreach (var scheduleItem in scheduleItems)
                {
                // LineNo may be in the format "OH" followed by the actual line number convert that to just the line number
                if (int.TryParse(scheduleItem.LineNo.Replace("OH", "").Trim(), out int lineNumber)){
                    var lineNumbers = MapAllocatedEstimateLines(codeId, scheduleItem.Djc)
                        .Select(ceLineNumber => new CodeDirectScheduleCostEstimateLineAllocationExportModel
                        {
                            ScheduleItemLineNumber = lineNumber,
                            CostEstimateLineNumber = ceLineNumber,
                            AllocationType = CodeAllocationType.CostAndIncome
                        })
                        .ToArray();

                    exportModels.AddRange(lineNumbers);
                }
               
            }
            return exportModels;
        }

        /// <summary>
        /// Group resources missing from StubResourceIdByName are skipped. The others get an entry
        /// only when their ResCalc estimate has lines tied to this code.
        /// </summary>
        private GroupResourceCostEstimateLineCodeAllocationsExportModel[] MapGroupResourceCostEstimateLines(
            int codeId, IEnumerable<VOResource> groupResources, IDictionary<string, Guid> stubResourceIdByName)
        {
            var exportModels = new List<GroupResourceCostEstimateLineCodeAllocationsExportModel>();

            foreach (var groupResource in groupResources)
            {
                var resourceName = groupResource.ResName.Trim();
                if (!stubResourceIdByName.ContainsKey(resourceName))
                {
                    continue;
                }

                var lineNumbers = MapAllocatedEstimateLines(codeId, groupResource.ResCalc);

                if (lineNumbers.Any())
                {
                    exportModels.Add(new GroupResourceCostEstimateLineCodeAllocationsExportModel
                    {
                        GroupResourceId = stubResourceIdByName[resourceName],
                        CostEstimateLineNumbers = lineNumbers.ToArray()
                    });
                }
            }

            return exportModels.ToArray();
        }

        private List<int> MapAllocatedEstimateLines(int codeId, string costEstimate)
        {
            var r = _arrayParser(costEstimate).Parse();

            var lineNumbers = new List<int>();

            foreach (var ceItem in r)
            {
                if (ceItem is object[] ceItemValues && ceItemValues[5] is object[] biValues
                    && biValues.Count() >= 2 && (string) biValues[0] == "B")
                {
                    var biCodeId = biValues[1].AsInt();
                    var ceLineNumber = ceItemValues[0].AsInt();

                    if (biCodeId == codeId)
                    {
                        lineNumbers.Add(ceLineNumber);
                    }
                }
            }

            return lineNumbers;
        }
    }
}
