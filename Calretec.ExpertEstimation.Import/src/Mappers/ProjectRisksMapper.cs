/*
 * Maps the Risk rows into risk and opportunity entries. The row layout matches the premargin
 * adjustments: line number, comment, then labour, material, plant and subcontract. A seventh
 * column holds the percentage likelihood.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ProjectRisksMapper : IProjectRisksMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public ProjectRisksMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public RiskAndOpportunityExportModel[] Map(IProjectRisks voProjectBase)
        {
            // Convert.ToDecimal gives 0 for a null cell and parses strings using the current
            // culture. The line number cast needs a boxed decimal, and a row with fewer than seven
            // cells throws IndexOutOfRangeException.
            return _arrayParser(voProjectBase.Risk).Parse().Cast<object[]>()
                .Select((row) => new RiskAndOpportunityExportModel
                {
                    LineNumber = (int) (decimal) row[0],
                    Comment = (string) row[1],
                    Labour = Convert.ToDecimal(row[2]),
                    Material = Convert.ToDecimal(row[3]),
                    Plant = Convert.ToDecimal(row[4]),
                    Subcontract = Convert.ToDecimal(row[5]),
                    PercentageLikely = Convert.ToDecimal(row[6])
                }).ToArray();
        }
    }
}
