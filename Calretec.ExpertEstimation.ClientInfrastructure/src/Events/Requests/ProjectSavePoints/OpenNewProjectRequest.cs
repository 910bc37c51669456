/*
 * Unscoped request fixing a server URI string and a project id at construction; both are get-only
 * afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectSavePoints;

public class OpenNewProjectRequest : ClientRequestBase
{
    public OpenNewProjectRequest(string serverUri, Guid projectId)
    {
        ServerUri = serverUri;
        ProjectId = projectId;
    }
    
    public string ServerUri { get; }
    
    public Guid ProjectId { get; }
}
