/*
 * Returns the product edition as an Editions value from the feature toggling namespace.
 */
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface IProductEditionProvider
    {
        Editions GetEdition();
    }
}
