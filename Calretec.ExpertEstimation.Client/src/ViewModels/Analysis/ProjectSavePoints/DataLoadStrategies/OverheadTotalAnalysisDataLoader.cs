/*
 * Fills the overhead total row with each save point's overall OverheadTotal from its cost results,
 * keyed by the save point's column name, and passes the map to the row view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class OverheadTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.OverheadTotal;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // Results and CostResults are dereferenced directly, so each save point needs both.
            var data = savePointDataModels.CreateIndexedData<object>(v => v.Results.CostResults.OverheadTotal);

            dataViewModel.SetSavePointData(data);

        }

    }
}
