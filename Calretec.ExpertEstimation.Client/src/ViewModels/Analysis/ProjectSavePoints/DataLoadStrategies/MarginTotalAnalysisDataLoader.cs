/*
 * Fills the margin row with each save point's MarginTotal, which is read from the margin results
 * rather than the cost results, and keys it by the save point's column name for the row view
 * model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class MarginTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.Margin;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel,  IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // Both Results and MarginResults must be present on each save point.
            var data = savePointDataModels.CreateIndexedData<object>(v => v.Results.MarginResults.MarginTotal);

            dataViewModel.SetSavePointData(data);
        }
    }
}
