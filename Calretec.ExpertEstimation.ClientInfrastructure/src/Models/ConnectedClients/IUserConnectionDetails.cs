/*
 * Describes one entry of IConnectedUserModel.ConnectedInstances: an int client id with a nullable
 * project Guid and a project name.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients
{
    public interface IUserConnectionDetails
    {
        string ProjectName { get; set; }
        Guid? ProjectId { get; set; }
        int ClientId { get; set; }
    }
}
