/*
 * Makes the abstract cost schedule filter set instantiable, adding no members.
 */
namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class DirectCostsRequestModel: CostScheduleRequestModel
    {
    }
}
