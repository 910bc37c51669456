/*
 * Builds the cash flow results report model from a report DTO and the report options chosen by the
 * user. The report information header is built first, so a DTO that carries a failure message
 * still yields a model with a header and nothing else. Otherwise the daily results are sorted by
 * period end date and grouped into date ranges by PeriodBuilder, using the chosen display period.
 * CashFlowReportPeriodBuilder then turns them into period models, and each period's cumulative
 * total is a running sum of the period deltas.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.CashFlow;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CashFlowResults;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CashFlowResults;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class CashFlowResultsReportModelFactory : ICashFlowResultsReportModelFactory
    {
        private readonly IReportInformationModelFactory _reportInformationModelFactory;

        public CashFlowResultsReportModelFactory(IReportInformationModelFactory reportInformationModelFactory)
        {
            _reportInformationModelFactory = reportInformationModelFactory;
        }

        public CashFlowResultsReportModel BuildModel(CashFlowResultsReportDto reportDto, CashFlowResultsReportOptionsViewModel optionsViewModel)
        {
            var model = new CashFlowResultsReportModel
            {
                ReportInformation = _reportInformationModelFactory.BuildModel(reportDto.HasProjectWarnings,
                                                                              reportDto.HasProjectErrors,
                                                                              reportDto.ProjectTenderNumber,
                                                                              optionsViewModel.ReportOptionsModel)
            };

            // Any non-blank failure message stops the build here, leaving Name, Description and
            // DailyResults unset on the returned model.
            if (!string.IsNullOrWhiteSpace(reportDto.ReportFailedMessage))
            {
                return model;
            }

            var periods = CreateDailyResultReportModels(reportDto.DailyResults, optionsViewModel.ReportOptionsModel.DisplayPeriod);

            model.Name = reportDto.Name;
            model.Description = reportDto.Description;
            model.DailyResults = periods;

            return model;
        }

        private IEnumerable<CashFlowResultsPeriodReportModel> CreateDailyResultReportModels(IEnumerable<CashFlowResultPeriodReportDto> dailyResults, CashFlowDisplayPeriod displayPeriod)
        {
            // The same ordered sequence goes to both builders, so the date ranges and the period
            // models are both worked out from results in ascending date order.
            var daily = dailyResults.OrderBy(r => r.PeriodEndDate);
            // The lambda below captures this local, so the running total lasts across every
            // callback made during one Build call.
            var cumulativeTotal = 0m;

            // The end of each range is tested with the display period's IsEndOfPeriod. The last
            // argument is 2 for Quarterly and 1 for every other display period.
            var dateRanges = PeriodBuilder.BuildDateRanges(daily, date => displayPeriod.IsEndOfPeriod(date), displayPeriod == CashFlowDisplayPeriod.Quarterly ? 2 : 1);

            return CashFlowReportPeriodBuilder.Build(daily,
                                                     (pn, ped, res) =>
                                                     {
                                                         var periodResult = new CashFlowResultsPeriodReportModel(pn, ped, res);
                                                         // The running sum depends on the callback being
                                                         // invoked in period order. For example, deltas of
                                                         // 100, -40 and 25 give cumulative totals of 100, 60
                                                         // and 85.
                                                         cumulativeTotal += periodResult.PeriodDelta;
                                                         periodResult.CumulativeTotal = cumulativeTotal;

                                                         return periodResult;
                                                     },
                                                     dateRanges);
        }
    }
}
