/*
 * Fills the project total row with each save point's ProjectTotal, keyed by the save point's
 * column name, and passes the map to the row view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class ProjectTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.ProjectTotal;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // The object type argument gives the same dictionary type the metric row passes, which
            // holds strings and nulls.
            var data = savePointDataModels.CreateIndexedData<object>(v => v.Results.ProjectTotal);

            dataViewModel.SetSavePointData(data);
        }
    }
}
