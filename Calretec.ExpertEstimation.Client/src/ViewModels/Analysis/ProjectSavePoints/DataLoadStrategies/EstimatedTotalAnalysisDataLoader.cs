/*
 * Fills the estimated total row with each save point's TotalCost from its cost results, keyed by
 * the save point's column name, then passes the map to the row view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class EstimatedTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.EstimatedTotal;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // Results and CostResults are read directly, so every save point must have both
            // populated.
            var data = savePointDataModels.CreateIndexedData<object>(v => v.Results.CostResults.TotalCost);

            dataViewModel.SetSavePointData(data);
        }
    }
}
