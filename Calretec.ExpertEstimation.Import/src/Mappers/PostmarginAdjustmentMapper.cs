/*
 * Reads the PostAdj rows into post-margin adjustments. Each row holds a decimal line number, a
 * description and the amount as text. Any line numbers missing below the highest one are then
 * filled with empty entries, so the numbering has no gaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class PostmarginAdjustmentMapper : IPostmarginAdjustmentMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public PostmarginAdjustmentMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public IList<PostmarginAdjustmentExportModel> Map(IAdjustments voProjectSummaryBase)
        {
            // The list is materialised here so AddMissingAdjustments can append to it; the lazy
            // query would otherwise re-run the parse.
            var result = GetAdjustments(voProjectSummaryBase).ToList();

            AddMissingAdjustments(result);

            return result;
        }

        private IEnumerable<PostmarginAdjustmentExportModel> GetAdjustments(
            IAdjustments voProjectSummaryBase)
        {
            return _arrayParser(voProjectSummaryBase.PostAdj).Parse().Cast<object[]>().Select((row) => new
                PostmarginAdjustmentExportModel
                {
                    LineNumber = (int) (decimal) row[0],
                    Description = (string) row[1],
                    Amount = ((string) row[2]).ToDecimal().GetValueOrDefault()
                });
        }

        private static void AddMissingAdjustments(List<PostmarginAdjustmentExportModel> adjustments)
        {
            // An empty list returns early, because Max throws on an empty sequence.
            if (!adjustments.Any())
            {
                return;
            }

            for (var i = 1; i < adjustments.Max(a => a.LineNumber); i++)
            {
                if (adjustments.All(a => a.LineNumber != i))
                {
                    adjustments.Add(new PostmarginAdjustmentExportModel
                    {
                        LineNumber = i
                    });
                }
            }
        }
    }
}
