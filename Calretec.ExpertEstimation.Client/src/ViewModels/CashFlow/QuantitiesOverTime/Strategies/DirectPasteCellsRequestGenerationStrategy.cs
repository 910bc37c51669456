/*
 * Turns clipboard text into update requests that paste rows of values onto the selected activities
 * across the selected dates. The clipboard content is parsed into rows of cells by the base class.
 * When nothing can be read, no requests are made. Rows are given to items in turn and wrap around
 * when there are more items than rows. Each row is cut or repeated to match the number of dates,
 * and cells that are not decimals become null.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Activities;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Strategies
{
    public class DirectPasteCellsRequestGenerationStrategy : PasteCellsRequestGenerationStrategyBase<DirectCostScheduleItemDataModel>
    {
        readonly IClipboardManager _clipboardManager;

        public DirectPasteCellsRequestGenerationStrategy(IClipboardManager clipboardManager)
        {
            _clipboardManager = clipboardManager;
        }

        public override UpdateQuantitiesRequestDtos[] GenerateRequests(CashFlowScenarioModel scenario, IEnumerable<QuantitiesOverTimeItemViewModel<DirectCostScheduleItemDataModel>> selectedItems, IEnumerable<System.DateTime> datesInSelection)
        {
            var requests = new List<UpdateQuantitiesRequestDtos>();
            // Dates are sorted so that pasted columns map onto the dates in time order, whatever
            // order the selection gave them in.
            var orderedDates = datesInSelection.OrderBy(d => d).ToArray();

            var clipboardContentResult = _clipboardManager.GetCurrentClipboardContents().GetContent();

            var csvValues = GetCsvContent(clipboardContentResult);

            // A null parse result means there is nothing usable to paste, so an empty array is
            // returned.
            if (csvValues == null) return requests.ToArray();

            var index = 0;

            foreach (var item in selectedItems)
            {
                IEnumerable<decimal?> quantities;
                // index picks the clipboard row for this item; it is advanced modulo the row count
                // below.
                var csvRow = csvValues[index];

                var columnsToFill = orderedDates.Count();

                var difference = columnsToFill - csvRow.Length;

                // A row longer than the date range is cut to its first columnsToFill cells.
                if (difference < 0)
                {
                    quantities = csvRow.Take(columnsToFill)
                        .Select(c => AssignmentInspector.CanConvertStringToDecimal(c, out var value) ? (decimal?)value : null);
                }
                else if (difference > 0)
                {
                    // A shorter row is repeated from its start until every date has a value; for
                    // example, row [a, b] over 5 dates gives a, b, a, b, a.
                    var quantitiesAux = new List<decimal?>();

                    var i = 0;
                    while (quantitiesAux.Count < columnsToFill)
                    {
                        quantitiesAux.Add(AssignmentInspector.CanConvertStringToDecimal(csvRow[i], out var value) ? (decimal?)value : null);
                        i = (i + 1) % csvRow.Length;
                    }
                    quantities = quantitiesAux;
                }
                else
                {
                    quantities = csvRow.Select(c => AssignmentInspector.CanConvertStringToDecimal(c, out var value) ? (decimal?)value : null);
                }

                // A row with no parseable number would only clear cells, so no request is sent for
                // it.
                if (quantities.Any(i => i.HasValue))
                {
                    requests.Add(new UpdateQuantitiesRequestDtos(scenario.Id, item.ActivityId, orderedDates, quantities.ToArray()));
                }

                // Rows cycle over the items; for example, 2 clipboard rows over 5 items give rows
                // 0, 1, 0, 1, 0.
                index = (index + 1) % csvValues.Length;
            }

            return requests.ToArray();
        }
    }
}
