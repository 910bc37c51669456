using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Activities;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Strategies
{
    /// <summary>
    /// Base of the strategies that turn pasted clipboard cells into quantity updates.
    /// </summary>
    public abstract class PasteCellsRequestGenerationStrategyBase<TDataModel> : IUpdateQuantitiesRequestGenerationStrategy<TDataModel>
        where TDataModel : CostScheduleItemDataModel
    {
        public abstract UpdateQuantitiesRequestDtos[] GenerateRequests(CashFlowScenarioModel scenario,
            IEnumerable<QuantitiesOverTimeItemViewModel<TDataModel>> selectedItems, IEnumerable<DateTime> datesInSelection);

        /// <summary>
        /// The clipboard text as rows of cells; null when there is no text or not one row.
        /// </summary>
        protected static string[][] GetCsvContent(ClipboardContentResult clipboardContent)
        {
            if (clipboardContent == null || string.IsNullOrEmpty(clipboardContent.ClipboardText))
            {
                return null;
            }

            var cells = CsvParsing.ParseCsv(clipboardContent.ClipboardText, clipboardContent.ClipboardDataFormats).ParsedCellsByRow;
            return cells.Length == 0 ? null : cells;
        }
    }
}
