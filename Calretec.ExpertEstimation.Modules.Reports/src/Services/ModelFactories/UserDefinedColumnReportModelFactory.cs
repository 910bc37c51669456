/*
 * Builds the user-defined column report model: one result row per column value, grand totals
 * summed over all rows, and per-unit totals gathered while the rows are mapped. When the DTO
 * carries no column values, only the report header is returned. The unit totals dictionary is
 * created in BuildModel and filled as a side effect of BuildResults, so it must be built before it
 * is placed on the model.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports.UserColumns;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.UserColumns;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class UserDefinedColumnReportModelFactory : IUserDefinedColumnReportModelFactory
    {
        private readonly IReportInformationModelFactory _informationModelFactory;

        public UserDefinedColumnReportModelFactory(IReportInformationModelFactory informationModelFactory)
        {
            _informationModelFactory = informationModelFactory;
        }

        public UserDefinedColumnsReportModel BuildModel(
            UserDefinedColumnsReportDto dto,
            UserDefinedColumnsReportOptionsViewModel optionsViewModel)
        {
            // Covers both a missing column DTO and a column whose values are null; the header is
            // then built with the warning and error flags set to false rather than taken from the
            // DTO.
            if (dto.UserDefinedColumnReportDto?.UserColumnValues == null)
            {
                return new UserDefinedColumnsReportModel(_informationModelFactory.BuildModel(
                    false,
                    false,
                    dto.ProjectTenderNumber,
                    optionsViewModel.ReportOptionsModel));
            }

            // Starts empty; BuildResultModel adds each result's unit quantities into it, so after
            // the next call it holds the figures for the whole report.
            var unitTotals = new Dictionary<string, decimal>();
            var results = BuildResults(dto.UserDefinedColumnReportDto.UserColumnValues, unitTotals);
            var userDefinedColumnDto = dto.UserDefinedColumnReportDto;

            // Each grand total sums one field over every column value; for example, rows with
            // Labour 10 and 15 give a LabourTotal of 25, and an empty list gives 0 for every total
            // and no result rows.
            return new UserDefinedColumnsReportModel(
                _informationModelFactory.BuildModel(
                    dto.HasProjectWarnings,
                    dto.HasProjectErrors,
                    dto.ProjectTenderNumber,
                    optionsViewModel.ReportOptionsModel))
            {
                UserDefinedColumnName = userDefinedColumnDto.Name,
                UserDefinedColumnDescription = userDefinedColumnDto.Description,
                Results = results,
                LabourTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.Labour),
                MaterialTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.Material),
                PlantTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.Plant),
                SubcontractTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.Subcontract),
                OtherTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.Other),
                CostTotalTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.CostTotal),
                SellTotalTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.SellTotal),
                PercentOfCostTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.PercentOfCost),
                PercentOfSellTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.PercentOfSell),
                ItemCountTotal = userDefinedColumnDto.UserColumnValues.Sum(r => r.ItemCount),
                UnitTotals = unitTotals,
                DisplayedUnitColumns = optionsViewModel.UnitsToDisplay.SelectedItemNames.ToArray()
            };
        }

        /// <summary>
        /// Returns an empty array for null input; otherwise the results keep the order of the DTOs.
        /// </summary>
        private UserDefinedColumnResultReportModel[] BuildResults(
            IEnumerable<UserDefinedColumnResultReportDto>? resultDtos,
            Dictionary<string, decimal> unitQuantities)
        {
            if (resultDtos == null)
            {
                return [];
            }

            return resultDtos.Select(reportItemDto => BuildResultModel(reportItemDto, unitQuantities)).ToArray();
        }

        private UserDefinedColumnResultReportModel BuildResultModel(
            UserDefinedColumnResultReportDto resultDto,
            Dictionary<string, decimal> unitQuantities)
        {
            // Passes this result's unit quantities to MergeDecimalLookups on the shared
            // dictionary, which is how the report-wide unit totals are built; the row itself
            // carries the result's own UnitQuantities.
            unitQuantities.MergeDecimalLookups(resultDto.UnitQuantities);

            return new UserDefinedColumnResultReportModel()
            {
                Value = resultDto.Value,
                Labour = resultDto.Labour,
                Material = resultDto.Material,
                Plant = resultDto.Plant,
                Subcontract = resultDto.Subcontract,
                Other = resultDto.Other,
                CostTotal = resultDto.CostTotal,
                SellTotal = resultDto.SellTotal,
                PercentOfCost = resultDto.PercentOfCost,
                PercentOfSell = resultDto.PercentOfSell,
                UnitTotals = resultDto.UnitQuantities,
                ItemCount = resultDto.ItemCount
            };
        }

        /// <summary>
        /// Delegate type that takes no arguments and returns a new factory, so whatever supplies it
        /// must also provide the information factory the constructor needs.
        /// </summary>
        public delegate UserDefinedColumnReportModelFactory Factory();
    }
}
