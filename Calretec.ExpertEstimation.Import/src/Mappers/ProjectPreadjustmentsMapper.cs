/*
 * Maps the PreAdj rows into premargin adjustments. Each row holds a decimal line number, a
 * comment, and the labour, material, plant and subcontract amounts in that order.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ProjectPreadjustmentsMapper : IProjectPreadjustmentsMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public ProjectPreadjustmentsMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public PremarginAdjustmentExportModel[] Map(IProjectPremarginAdjustments voProjectBase)
        {
            // Convert.ToDecimal gives 0 for null and parses strings using the current culture. The
            // line number must be a boxed decimal, or the cast throws InvalidCastException. A
            // fractional line number is truncated toward zero.
            return _arrayParser(voProjectBase.PreAdj).Parse().Cast<object[]>()
                .Select((row) => new PremarginAdjustmentExportModel
                {
                    LineNumber = (int) (decimal) row[0],
                    Comment = (string) row[1],
                    Labour = Convert.ToDecimal(row[2]),
                    Material = Convert.ToDecimal(row[3]),
                    Plant = Convert.ToDecimal(row[4]),
                    Subcontract = Convert.ToDecimal(row[5])
                }).ToArray();
        }
    }
}
