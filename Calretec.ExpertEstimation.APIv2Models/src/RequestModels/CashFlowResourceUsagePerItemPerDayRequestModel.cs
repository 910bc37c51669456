/*
 * Declares no properties, so requests carry only the inherited project id, which is required and
 * bound to the path.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class CashFlowResourceUsagePerItemPerDayRequestModel : ProjectRequestModel
    {
        #region "Public Properties"
        #endregion
    }
}
