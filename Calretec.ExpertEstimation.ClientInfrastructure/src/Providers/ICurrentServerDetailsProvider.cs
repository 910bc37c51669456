/*
 * Exposes the configuration host URL as a plain string.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface ICurrentServerDetailsProvider
    {
        string ConfigurationHostUrl { get; }
    }
}
