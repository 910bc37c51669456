/*
 * Direct cost estimates report options. All options come from the base model, and the class also
 * implements IUserPreferenceStoreType.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate
{
    public class DirectCostEstimatesReportDisplayOptionsModel : CostEstimatesReportDisplayOptionsModel, Calretec.ExpertEstimation.ClientInfrastructure.Storage.IUserPreferenceStoreType
    {
        public DirectCostEstimatesReportDisplayOptionsModel()
        {
        }
    }
}
