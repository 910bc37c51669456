/*
 * Single check taking a host with transport and a ProjectDetectiveExistsRequest, returning a
 * ProjectDetectiveExistsResponse.
 */
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    public interface IProjectDetective
    {
        ProjectDetectiveExistsResponse Exists(string hostnameWithTransport, ProjectDetectiveExistsRequest projectExistsRequest);
    }
}
