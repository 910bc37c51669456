/*
 * Fills the risk and opportunities row with each save point's RiskAndOpportunitiesTotal from its
 * cost results, keyed by the save point's column name, and passes the map to the row view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public class RiskAndOppotunitiesTotalAnalysisDataLoader : ILoadSavePointAnalysisDataStategy
    {
        public SavePointAnalysisDataRow DataType => SavePointAnalysisDataRow.RiskAndOpportunities;


        public void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels)
        {
            // Results and CostResults are dereferenced directly, so every save point must carry
            // both.
            var data = savePointDataModels.CreateIndexedData<object>(v => v.Results.CostResults.RiskAndOpportunitiesTotal);

            dataViewModel.SetSavePointData(data);
        }
    }
}
