/*
 * Fills the direct total row with each save point's overall DirectTotal from its cost results,
 * keyed by the save point's column name, then passes the map to the row view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class DirectTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.DirectTotal;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // Results and CostResults are dereferenced directly, so every save point must carry
            // both, or the load fails.
            var data = savePointDataModels.CreateIndexedData<object>(v => v.Results.CostResults.DirectTotal);

            dataViewModel.SetSavePointData(data);
        }
    }
}
