/*
 * Declares no properties of its own, so requests carry only the inherited project and scenario
 * ids.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class CashFlowQuantitiesOverTimeRequestModel : ScenarioRequestModel
    {
        #region "Public Properties"
        #endregion
    }
}
