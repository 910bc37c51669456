/*
 * Returns the product editions available for a given licence key.
 */
using Calretec.InterApp.Licensing;

namespace Calretec.ExpertEstimation.Client.Features.Licencing
{
    public interface IProductEditionService
    {
        ProductEditionResponse GetAvailableProductEditions(string licenceKey);
    }
}
