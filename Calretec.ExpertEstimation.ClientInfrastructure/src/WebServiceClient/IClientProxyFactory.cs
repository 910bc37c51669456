/*
 * Creates a proxy for a service type, which the constraint requires to be a reference type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    public interface IClientProxyFactory
    {
        TService CreateProxy<TService>()
            where TService : class;
    }
}
