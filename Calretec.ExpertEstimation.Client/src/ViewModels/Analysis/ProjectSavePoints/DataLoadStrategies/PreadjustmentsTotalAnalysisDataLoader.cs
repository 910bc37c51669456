/*
 * Fills the pre-margin adjustments row with each save point's PremarginAdjustmentsTotal from its
 * cost results, keyed by the save point's column name, and passes the map to the row view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class PreadjustmentsTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.Preadjustments;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // This value sits under CostResults, unlike the post-margin total, so both Results and
            // CostResults must be present.
            var data = savePointDataModels.CreateIndexedData<object>(v => v.Results.CostResults.PremarginAdjustmentsTotal);

            dataViewModel.SetSavePointData(data);
        }
    }
}
