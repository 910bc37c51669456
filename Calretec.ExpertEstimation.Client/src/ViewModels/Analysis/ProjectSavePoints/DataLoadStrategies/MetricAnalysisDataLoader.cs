/*
 * Fills a metric row by finding, in each save point, the metric whose name equals the row's
 * display name and turning it into text. The number of decimals comes from the user's display
 * rounding for metric results. It is read once per load, so every column uses the same precision.
 * Decimal metrics become grouped numbers and percentage metrics become percent strings; a missing
 * metric becomes null.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Enums.Metrics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class MetricAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        /// <summary>
        /// This provider is asked for the options on each load, so this class keeps no copy of
        /// them.
        /// </summary>
        private readonly IUserSettingsProvider _userSettingsProvider;

        public MetricAnalysisDataLoader(IUserSettingsProvider userSettingsProvider)
        {
            _userSettingsProvider = userSettingsProvider;
        }
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.Metrics;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            var displayRoundings = _userSettingsProvider.GetSetting(m => m.Options).DisplayRoundings;
            var numberOfDecimals = displayRoundings.GetDisplayRoundingDecimals(ClientInfrastructure.Converters.RoundingConverterProperty.MetricResults);

            var metricResults = savePointDataModels.CreateIndexedData(d => {

                // This is an calvetro, case-sensitive match on the row's display name. A save point
                // without that metric gets a null cell.
                var result = d.Results.MetricResults.Results.FirstOrDefault(m => m.Name == dataViewModel.DisplayName);

                if (result == null)
                    return null;

                object value;
                // With 2 decimals, a Decimal result of 1234.5 formats as "N2" to 1,234.50, and a
                // Percentage result of 0.125 formats as "p2" to 12.50 %. The "p" format multiplies
                // by 100, and separators follow the current culture.
                switch (result.ResultType)
                {
                    case MetricResultType.Decimal:
                        value = FormatResult(result.Result, numberOfDecimals, "N");
                        break;
                    case MetricResultType.Percentage:
                        value = FormatResult(result.Result, numberOfDecimals, "p");
                        break;
                    default:
                        // Any other result type throws inside the dictionary build, so
                        // SetSavePointData is never called for this row.
                        throw new ArgumentOutOfRangeException($"{result.ResultType} is not a valid Metric Result Type");
                }

                return value;
            });

            dataViewModel.SetSavePointData(metricResults);
        }

        /// <summary>
        /// This builds a standard .NET numeric format string from a specifier and a precision, for
        /// example "N" and 3 giving "N3".
        /// </summary>
        private string FormatResult(decimal result, int decimals, string type)
        {
            return result.ToString($"{type}{decimals}");
        }
    }
}
