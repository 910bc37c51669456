/*
 * Request flags default to true; carries the server URI and project id for the change.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class CloseApplicationForServerChangeClientRequest : ClientRequestBase
    {
        public string ServerUri { get; set; }

        public Guid ProjectId { get; set; }
    }
}
