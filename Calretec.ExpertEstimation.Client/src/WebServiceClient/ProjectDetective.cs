using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// Asks any server, not only the connected one, whether it holds a project. The call carries
    /// none of this client's context headers: they belong to the connected server.
    /// </summary>
    public class ProjectDetective : IProjectDetective
    {
        public ProjectDetectiveExistsResponse Exists(string hostnameWithTransport, ProjectDetectiveExistsRequest projectExistsRequest)
        {
            var contract = typeof(IProjectDetectiveQueryService);
            var factory = new ChannelFactory<IProjectDetectiveQueryService>(
                ServiceBinding.Create(contract),
                ServiceBinding.GetAddress(hostnameWithTransport, contract));
            var channel = factory.CreateChannel();

            try
            {
                var response = channel.Exists(projectExistsRequest);
                ((IClientChannel)channel).Close();
                factory.Close();

                return response;
            }
            catch
            {
                ((IClientChannel)channel).Abort();
                factory.Abort();
                throw;
            }
        }
    }
}
