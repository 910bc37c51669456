/*
 * Event data naming a connected client by numeric id and user name, both set once by the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Massaging
{
    public class ConnectedClientEventArgs : EventArgs
    {
        public ConnectedClientEventArgs(int clientId, string username)
        {
            ClientId = clientId;
            UserName = username;
        }
        public int ClientId  {get;private set;}
        public string UserName { get; private set; }
    }
}
