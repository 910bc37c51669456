using System;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// The project this client has open (none while the workspace is empty) and the client's
    /// registration with the server (id and token, learnt when it connects); the web service
    /// calls send these in their context headers.
    /// </summary>
    public class CurrentProject : ICurrentProject
    {
        public Guid? Id { get; set; }

        public int? ClientId { get; set; }

        public string ClientToken { get; set; }

        public bool IsOpenedReadOnly { get; set; }
    }
}
