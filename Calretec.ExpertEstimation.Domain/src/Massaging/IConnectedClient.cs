/*
 * Describes one connected client: its id, token, callback subscriber and liveness, the user and
 * machine it runs on, and the project it has open with its subscription ids.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Domain.Massaging
{
    public interface IConnectedClient
    {
        Guid? ProjectId { get; }

        int Id { get; set; }

        string Token { get; }

        IMessageSubscriber Callback { get; }

        bool IsAlive { get; }

        string UserName { get; }

        string Machine { get; }

        string[] MachineInformation { get; }

        Guid? ProjectSubscriptionId { get; }

        Guid UserId { get; }

        /// <summary>
        /// The map has Guid keys and values, and callers get the dictionary itself, so they can
        /// change its contents.
        /// </summary>
        IDictionary<Guid, Guid> LinkedProjectSubscriptionIds { get; }
    }
}
