/*
 * Fills the labour overhead row: each save point's Labour resource entry gives its OverheadTotal,
 * keyed by the save point's column name, and the map goes to the row view model in one call.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class OverheadLabourTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.OverheadLabour;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // When there is no Labour entry, FirstOrDefault and ?. yield null, so that column is
            // left empty rather than showing zero.
            var data = savePointDataModels.CreateIndexedData<object>(v => 
                v.Results.CostResults.ResourceTypeCostResults.FirstOrDefault(rt => rt.Type == ExpertEstimation.Enums.ResourceType.Labour)?.OverheadTotal);

            dataViewModel.SetSavePointData(data);
        }
    }
}
