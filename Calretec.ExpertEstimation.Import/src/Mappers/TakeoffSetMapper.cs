using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class TakeoffSetMapper : ITakeoffSetMapper
    {
        private readonly ITakeoffMapper _takeoffMapper;

        public TakeoffSetMapper(ITakeoffMapper takeoffMapper)
        {
            _takeoffMapper = takeoffMapper;
        }

        public void Map(IEnumerable<Model.VOScheduleItem> costScheduleItems, ImportResult result)
        {
            var takeOffSets = new Dictionary<string, TakeOffSetExportModel>();

            // Sets without a takeoff parent are ordered first so every parent set is in the
            // dictionary before a child looks it up.
            foreach (var costScheduleItemVO in costScheduleItems.OrderBy(i => i.HasTakeoffParent))
            {
                //EE3: TakeoffParentKey also starts with OC or DC referencing the relevant cost schedule line
                var lineNumber = Convert.ToInt32(costScheduleItemVO.LineNo.Replace("OH", "").Trim());
                var costScheduleItemResult = (costScheduleItemVO.IsDirect
                    ? result.Project.DirectCostSchedule
                    : result.Project.OverheadCostSchedule).Items
                    .Single(csi => csi.LineNumber == lineNumber);

                TakeOffSetExportModel takeoffSet;

                if (costScheduleItemVO.HasTakeoffParent)
                {
                    //Add reference to already imported takeoff set
                    takeoffSet = takeOffSets[costScheduleItemVO.TakeoffParent.ToUpper().Trim()];
                }
                else
                {
                    var takeoff = _takeoffMapper.Map(costScheduleItemVO.Takeoff);

                    // Items whose takeoff has no lines get no set, and their cost estimate
                    // formulas are left untouched.
                    if (!(takeoff.Lines.Any())) continue;

                    UpdateTakeoffSumLines(takeoff, costScheduleItemVO.IsDirect, costScheduleItemResult, result);

                    //Create takeoff set to which the lines belong
                    takeoffSet = CreateTakeoffSet(lineNumber, costScheduleItemVO.IsDirect, takeoff);

                    // A duplicate unique id throws here, because Add rejects repeated keys.
                    takeOffSets.Add(costScheduleItemVO.UniqueId.ToUpper().Trim(), takeoffSet);
                }

                //EE3 takeoffs do not have a unique identifier so replicate by updating the cost estimate formulas.
                UpdateCostEstimateTakeoffReferences(
                    costScheduleItemResult.CostEstimate,
                    takeoffSet
                );
            }

            result.Project.TakeOffSets = takeOffSets.Values.ToArray();
        }

        private static void UpdateTakeoffSumLines
        (
            TakeOffExportModel takeoff,
            bool isDirect,
            CostScheduleItemExportModel costScheduleItemResult,
            ImportResult result
        )
        {
            string categoryCode = isDirect
                ? "DC"
                : "OC";

            // For example, direct line 12 gives "DC12", matching the set reference used in
            // formulas.
            string costScheduleItemReference = categoryCode + costScheduleItemResult.LineNumber.ToString();

            // Lines are processed in line-number order; only comments that start a sum-style call
            // are turned into formulas.
            foreach (var line in takeoff.Lines.OrderBy(l => l.LineNumber))
            {
                if (line.Comment.IsNullOrWhiteSpace())
                    continue;
                // The lookahead requires an opening bracket after "sum", so plain text that merely
                // contains "=sum" stays a comment.
                if (Regex.IsMatch(line.Comment, @"=sum(?=\s*\()"))
                {
                    //This is an EE4 compatible sum function so include as formula (strip '=').
                    line.Formula = line.Comment.TrimStart('=');
                    line.Comment = null;
                }
                else if (Regex.IsMatch(line.Comment, @"=qsum(?=\s*\()"))
                {
                    //This is an "=qsum" so we need to separate the components out, so add a define.
                    var qsumDefine = $"{categoryCode}_{costScheduleItemResult.LineNumber}_{line.LineNumber}_qsum";

                    line.Define = qsumDefine;

                    //Change to a qsum and make into formula
                    line.Formula = Regex.Replace(line.Comment, @"=qsum(?=\s*\()", "sum").TrimStart('=');
                    line.Comment = null;

                    //If this line's total is the same as the cost schedule item quantity, 
                    //replace the quantity with a math expression. This will make the math
                    //match when the project is opened in EE4.
                    if (costScheduleItemResult.Quantity == line.Total)
                    {
                        costScheduleItemResult.Formula = $"#{costScheduleItemReference}.{line.Define}";
                    }
                }
                else if (Regex.IsMatch(line.Comment, @"=eqsum(?=\s*\()"))
                {
                    //This is EE3 only, so need to do a conversion to EE4 (sum only). Add as a define this line
                    var eqsumDefine = $"{categoryCode}_{costScheduleItemResult.LineNumber}_{line.LineNumber}_eqsum";

                    line.Define = eqsumDefine;

                    //Change to a sum and make into formula
                    line.Formula = Regex.Replace(line.Comment, @"=eqsum(?=\s*\()", "sum").TrimStart('=');
                    line.Comment = null;

                    // The line is still converted to a plain sum, so its result can differ from
                    // what the old version showed.
                    result.Warnings.Add("eqsum function is used in takeoff calculation sheet but is not supported");
                }
            }

        }

        private static void UpdateCostEstimateTakeoffReferences(CostEstimateExportModel costEstimate, TakeOffSetExportModel takeOffSet)
        {
            foreach (var line in costEstimate.Lines)
            {
                if (line.Formula.IsNullOrWhiteSpace())
                    continue;

                // Each define is replaced in turn on the already updated formula, so one define
                // being a prefix of another relies on the trailing non-word lookahead.
                foreach (var takeoffline in takeOffSet.TakeOff.Lines)
                {
                    //Find '#Define' references not part of a longer word (zero width negative lookahead assertion).
                    string find = $@"#(?<define>{takeoffline.Define}(?!\w))";
                    string replace = @"#" + takeOffSet.ReferenceName + @".${define}";

                    var updatedFormula = Regex.Replace(line.Formula, find, replace);

                    line.Formula = updatedFormula;
                }
            }
        }

        private static TakeOffSetExportModel CreateTakeoffSet(int lineNumber, bool isDirect, TakeOffExportModel takeoff)
        {
            string csType = isDirect ? "DC" : "OC";

            // For example, overhead line 7 gives the name "OC 7 Item Takeoff" and the reference
            // "OC7".
            string name = $"{csType} {lineNumber} Item Takeoff";
            string takeoffSetReference = csType + lineNumber.ToString();

            // Only lines with a define produce entries, each qualified with the set reference,
            // such as "OC7.area".
            TakeOffDefineExportModel[] defines = takeoff
                .Lines
                .Where(line => line.Define.IsNotNullOrWhiteSpace())
                .Select(line => new TakeOffDefineExportModel()
                {
                    Name = takeoffSetReference + "." + line.Define,
                    Description = line.Define
                })
                .ToArray();

            var defineExports = new TakeOffDefineListExportModel
            {
                Defines = defines
            };

            return new TakeOffSetExportModel
            {
                Name = name,
                ReferenceName = takeoffSetReference,
                AttributesList = CreateTakeoffAttributes(),
                DefinesList = defineExports,
                TakeOff = takeoff
            };
        }

        /// <summary>
        /// These names must match the attribute names written by the takeoff mapper for the values
        /// to line up.
        /// </summary>
        private static TakeOffAttributeListExportModel CreateTakeoffAttributes()
        {
            return new TakeOffAttributeListExportModel()
            {
                Attributes = new TakeOffAttributeExportModel[] {
                new TakeOffAttributeExportModel() { Name = "No." },
                new TakeOffAttributeExportModel() { Name = "Multiplier" },
                new TakeOffAttributeExportModel() { Name = "Length" },
                new TakeOffAttributeExportModel() { Name = "Width" },
                new TakeOffAttributeExportModel() { Name = "Height" }
            }
            };
        }
    }
}
