/*
 * Take-off metadata provider whose LoadMetadata takes no arguments.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface ITakeOffFunctionMetadataProvider : IFunctionMetadataProvider
    {
        void LoadMetadata();
    }
}
