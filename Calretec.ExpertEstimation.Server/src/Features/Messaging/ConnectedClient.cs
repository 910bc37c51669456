/*
 * Holds one connected messaging client: its connection id, token, callback channel, user and
 * machine details, and the project it has open with the interest subscriptions made for that
 * project and for linked projects. Instances act as snapshots. The internal constructors copy an
 * existing client and overlay new project fields, so callers replace the whole object rather than
 * editing it. IsAlive reports whether the callback channel is still open.
 */
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.Server.Features.Messaging
{
    public class ConnectedClient : IConnectedClient
    {
        /// <summary>
        /// Copies identity, token, callback and machine details, but the copy starts with no open
        /// project and a fresh, empty linked-project map; the overloads below set those afterwards.
        /// </summary>
        internal ConnectedClient(IConnectedClient source) :
            this(source.Id, source.Token, source.Callback, source.UserName, source.Machine, source.MachineInformation.ToList(), source.UserId)
        { }

        internal ConnectedClient(IConnectedClient source, Guid? projectId, Guid? projectSubscriptionId)
            : this(source)
        {
            ProjectId = projectId;
            ProjectSubscriptionId = projectSubscriptionId;
        }
#nullable enable
        /// <summary>
        /// The given map is stored by reference, not copied, so a caller that edits it afterwards
        /// changes this client too.
        /// </summary>
        internal ConnectedClient(IConnectedClient source, Guid? projectId, Guid? projectSubscriptionId, IDictionary<Guid, Guid>? linkedProjectSubscriptionIds)
            : this(source)
        {
            ProjectId = projectId;
            ProjectSubscriptionId = projectSubscriptionId;
            LinkedProjectSubscriptionIds = linkedProjectSubscriptionIds;
        }
#nullable disable

        public ConnectedClient(int id, string token, IMessageSubscriber callback, string userName, string machine, List<string> machineInformation, Guid userId)
        {
            Id = id;
            Token = token;
            Callback = callback;
            UserName = userName;
            Machine = machine;
            MachineInformation = machineInformation.ToArray();
            LinkedProjectSubscriptionIds = new Dictionary<System.Guid, System.Guid>();
            UserId = userId;
        }

        public Guid? ProjectId { get; private set; }
        public int Id { get; set; }
        public string Token { get; private set; }
        public IMessageSubscriber Callback { get; private set; }
        public string UserName { get; private set; }
        public string Machine { get; internal set; }
        public string[] MachineInformation { get; internal set; }
        public Guid? ProjectSubscriptionId { get; internal set; }
        public IDictionary<Guid, Guid> LinkedProjectSubscriptionIds { get; }
        /// <summary>
        /// False when the callback is not an ICommunicationObject, because a null state never
        /// equals Opened.
        /// </summary>
        public bool IsAlive => (Callback as ICommunicationObject)?.State == CommunicationState.Opened;

        public Guid UserId { get; set; }

        public override string ToString()
        {
            return $"{{ ConnectionId: {Id}, UserName: {UserName}, MachineName: {Machine}, IsAlive: {IsAlive}, ProjectId: {ProjectId}, CallbackState: {(Callback as ICommunicationObject)?.State}, ProjectSubscriptionId: {ProjectSubscriptionId}}}";
        }
    }
}
