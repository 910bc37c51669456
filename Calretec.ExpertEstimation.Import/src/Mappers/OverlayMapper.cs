/*
 * Turns the overlay's PayVar text into advanced deferred income entries, using a parser built by
 * the injected factory. Each parsed row must be an object array: index 1 holds a DateTime, index 2
 * the description and index 3 the value as text, while index 0 is not read. Every entry gets a new
 * Guid and the fixed Value calculation method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class OverlayMapper : IOverlayMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public OverlayMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public IList<AdvancedDeferredIncomeExportModel> Map(IOverlay voProjectSummaryBase)
        {
            // The DateTime cast throws InvalidCastException if row[1] holds any other type.
            // decimal.Parse reads row[3] using the current culture and throws FormatException on
            // non-numeric text.
            return _arrayParser(voProjectSummaryBase.PayVar).Parse().Cast<object[]>()
                .Select((row) => new AdvancedDeferredIncomeExportModel
                {
                    CalculationMethod = AdvancedDeferredIncomeCalculationMethodEnum.Value,
                    Date = (DateTime) row[1],
                    Description = row[2].ToString(),
                    Value = decimal.Parse(row[3].ToString()),
                    Id = Guid.NewGuid()
                }).ToList();
        }
    }
}
