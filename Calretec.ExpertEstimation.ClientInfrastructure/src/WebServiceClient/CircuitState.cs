/*
 * Two breaker states; Closed comes first, so default(CircuitState) is Closed, value 0.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    public enum CircuitState
    {
        Closed,
        Open
    }
}
