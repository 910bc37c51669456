/*
 * A concrete subclass of the abstract cost schedule filter set with no members of its own.
 */
namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class OverheadCostsRequestModel: CostScheduleRequestModel
    {
    }
}
