/*
 * Provider that returns a code flow model for a given code flow configuration.
 */
using Calretec.ExpertEstimation.Interfaces.CodeFlow;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface ICodeFlowProvider : IModelDataProvider
    {
        ICodeFlowModel GetCodeFlow(ICodeFlowConfigurationDataModel configuration);
    }
}
