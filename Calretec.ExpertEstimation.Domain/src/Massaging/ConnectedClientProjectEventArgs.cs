/*
 * Event data pairing a connected client's numeric id with a project id, both set once by the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Massaging
{
    public class ConnectedClientProjectEventArgs : EventArgs
    {
        public ConnectedClientProjectEventArgs(int clientId, Guid projectId)
        {
            ClientId = clientId;
            ProjectId = projectId;
        }

        public int ClientId {get; private set;}
        public Guid ProjectId {get;private set;}
    }
}
