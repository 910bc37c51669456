/*
 * Adds a parameterless LoadMetadata to the function metadata contract.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface ICostScheduleFunctionMetadataProvider : IFunctionMetadataProvider
    {
        void LoadMetadata();
    }
}
