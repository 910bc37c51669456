/*
 * Models one connected user with identity, contact details, last-online time, an online flag and
 * connected instances, changed through three mutator methods.
 */
using System;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients
{
    public interface IConnectedUserModel
    {
        Guid UserTokenId { get; }
        string UserName { get; }
        string DisplayName { get; }
        DateTime LastOnline { get; }

        string EmailAddress { get; }
        string PhoneNumber { get; }
        bool IsOnline { get; }
        IUserConnectionDetails[] ConnectedInstances { get; }
        /// <summary>
        /// Receives the instance DTO together with project names keyed by project Guid;
        /// IUserConnectionDetails holds both a ProjectId and a ProjectName.
        /// </summary>
        void AddInstance(ConnectedInstanceForMessagingDto messageInstanceWithOpenedProjectDto,
            System.Collections.Generic.IDictionary<Guid, string> projectNamesById);
        void RemoveInstance(ConnectedInstanceForMessagingDto messageRemovedInstanceDto);
        void UpdateUserDetails(string displayName, string emailAddress, string phoneNumber);
    }
}
