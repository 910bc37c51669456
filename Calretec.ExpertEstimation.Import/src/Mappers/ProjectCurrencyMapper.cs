/*
 * Builds currency export models from a parsed array string, working out the reverse rate. Throws
 * an ImportException naming each currency code that appears more than once.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Import;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ProjectCurrencyMapper : IProjectCurrencyMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public ProjectCurrencyMapper(
            Func<string, IArrayParser> arrayParser
        )
        {
            _arrayParser = arrayParser;
        }

        public ProjectCurrencyExportModel[] Map(IProjectCurrencyConversions currencyConversions)
        {
            // Column 2 is the rate to the base currency, and its inverse is the reverse rate: 4
            // gives 0.25. A rate of 0 gives 0 instead of dividing.
            var currencies = _arrayParser(currencyConversions.CurrConv)
                .Parse()
                .Cast<object[]>()
                .Select(column => new ProjectCurrencyExportModel
                {
                    CurrencyCode = (string) column[0],
                    CurrencyToBaseCurrency = (decimal) column[2],
                    BaseCurrencyToCurrency = (decimal) column[2] == 0
                        ? 0
                        : (1 / (decimal) column[2])
                });

            // Uses the default comparer, so codes that differ only by case are not duplicates. The
            // query is deferred and is enumerated again by Any, Join and ToArray.
            var duplicates = currencies
                .GroupBy(c => c.CurrencyCode)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key);

            if (duplicates.Any())
            {
                throw new ImportException(string.Format(
                    "An error occurred importing currency information {0} The following currencies were identified more than once: {0}{1}", 
                    Environment.NewLine, string.Join(Environment.NewLine, duplicates)));
            }

            return currencies.ToArray();
        }
    }
}
