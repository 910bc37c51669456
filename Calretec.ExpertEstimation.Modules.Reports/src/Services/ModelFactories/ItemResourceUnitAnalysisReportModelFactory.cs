/*
 * Turns a report DTO, fixed at construction, and the user's options into the item resource unit
 * analysis report model. Create gets the header from the information factory. It then adds the
 * direct and overhead items, each group only when it is switched on. CreateItemModels sorts each
 * group by line number and rounds every quantity, selected-unit total and rate. Finally, Create
 * sums the unit totals.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ItemResourceUnitAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ItemResourceUnitAnalysis;
using System.Linq;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
	public class ItemResourceUnitAnalysisReportModelFactory : IResourceUnitAnalysisReportModelFactory
	{
        private readonly IReportInformationModelFactory _informationModelFactory;
		private readonly ItemResourceUnitAnalysisReportDto _dto;

		public ItemResourceUnitAnalysisReportModelFactory(
            IReportInformationModelFactory informationModelFactory, 
            ItemResourceUnitAnalysisReportDto dto)
        {
            _informationModelFactory = informationModelFactory;
			_dto = dto;
        }

		public ItemResourceUnitAnalysisReportModel Create(ItemResourceUnitAnalysisReportOptionsViewModel optionsViewModel, bool isSpreadOutOfDate)
		{
			var selectedUnit = optionsViewModel.ReportOptionsModel.SelectedUnit;

			var report = new ItemResourceUnitAnalysisReportModel
			{
				ReportInformation = _informationModelFactory.BuildModel(_dto.HasProjectWarnings, _dto.HasProjectErrors, _dto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel)
			};

			// The unit only counts as selected when it is non-blank and listed in AvailableUnits,
			// but SelectedUnit is stored as given, and item totals are still looked up by it
			// regardless of this flag.
			report.IsUnitSelected = selectedUnit.IsNotNullOrWhiteSpace() && optionsViewModel.AvailableUnits.Contains(selectedUnit);
			report.SelectedUnit = selectedUnit;

			var items = new List<ItemResourceUnitAnalysisReportItemModel>();

			if (optionsViewModel.ReportOptionsModel.ShowDirectItems)
			{
				items.AddRange(CreateItemModels(_dto.DirectItems, optionsViewModel.DisplayRoundings, selectedUnit));
			}

			if (optionsViewModel.ReportOptionsModel.ShowOverheadItems)
			{
				items.AddRange(CreateItemModels(_dto.OverheadItems, optionsViewModel.DisplayRoundings, selectedUnit, "OH"));
			}

			report.Items = items;

			var total = items.Sum(i => i.SelectedUnitTotal);

			// Sum skips items with no total and yields 0 when there are none, so totals that are
			// missing or add up to 0 show as empty. For totals 12.5 and null the result is 12.5.
			report.SelectedUnitTotal = total.GetValueOrDefault() == default(decimal) ? null : total;

            return report;
		}

		private IEnumerable<ItemResourceUnitAnalysisReportItemModel> CreateItemModels(
			IEnumerable<ItemResourceUnitAnalysisReportItemDto> items,
			DisplayRoundings displayRoundings,
			string selectedUnit = null,
			string lineNumberPrefix = "")
		{
			var models = new List<ItemResourceUnitAnalysisReportItemModel>();

			foreach (var item in items.OrderBy(i => i.LineNumber))
			{
				var model = new ItemResourceUnitAnalysisReportItemModel
				{
					LineNumber = $"{lineNumberPrefix}{item.LineNumber}",
					ItemNumber = item.ItemNumber,
					Description = item.Description,
					Quantity = item.Quantity.IsNullOrZero() ? null : decimal.Parse(item.Quantity.RoundAndToString(displayRoundings.ReportQuantity, false, false)),
					Unit = item.Unit,
					SelectedUnitTotal = selectedUnit.IsNotNullOrWhiteSpace() && item.UnitTotals.ContainsKey(selectedUnit) ? decimal.Parse(item.UnitTotals[selectedUnit].RoundAndToString(displayRoundings.ReportTotal, false)) : null
				};

				// The rate divides the already rounded total by the already rounded quantity. It
				// stays null without a quantity or a total, which also avoids dividing by zero.
				// For example, total 150 over quantity 3 gives 50 before rate rounding.
				model.SelectedUnitRate = model.Quantity.IsNullOrZero() || model.SelectedUnitTotal == null ? null :
					 decimal.Parse((model.SelectedUnitTotal.GetValueOrDefault() / model.Quantity.GetValueOrDefault()).RoundAndToString(displayRoundings.ReportRate, false));

				models.Add(model);
			}

			return models;
		}
	}
}
