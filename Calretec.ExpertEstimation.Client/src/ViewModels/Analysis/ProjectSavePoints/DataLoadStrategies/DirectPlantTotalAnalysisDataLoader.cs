/*
 * Fills the direct plant row: the Plant entry in each save point's resource-type cost results
 * supplies its DirectTotal, keyed by the save point's column name, and the map is passed to the
 * row view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class DirectPlantTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.DirectPlant;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // A save point with no Plant entry produces a null cell through FirstOrDefault and ?.,
            // not a zero.
            var data = savePointDataModels.CreateIndexedData<object>(v =>
                v.Results.CostResults.ResourceTypeCostResults.FirstOrDefault(rt => rt.Type == ExpertEstimation.Enums.ResourceType.Plant)?.DirectTotal);

            dataViewModel.SetSavePointData(data);
        }
    }
}
