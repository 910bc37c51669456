/*
 * Fills the post-margin adjustments row with each save point's PostmarginAdjustmentsTotal, keyed
 * by the save point's column name, and passes the map to the row view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class PostadjustmentTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.Postadjuments;

        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // This value is read straight from Results, not from CostResults as the pre-margin row
            // does.
            var data = savePointDataModels.CreateIndexedData<object>(v => v.Results.PostmarginAdjustmentsTotal);

            dataViewModel.SetSavePointData(data);
        }
    }
}
