/*
 * Request DTO that changes one client's linked-project subscriptions by carrying the projects to
 * add and the projects to remove together.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.LinkedProjects;
using Calretec.ExpertEstimation.WebServices.Messages;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.MessageSubscription.Query
{
    /// <summary>
    /// Adds and removes linked project subscriptions of a client in one call.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateLinkedProjectSubscriptionsRequest : IRequest
    {
        /// <summary>
        /// Tag 1. This is the ClientId the client received in RegisterClientResponse.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public int ClientId { get; set; }

        /// <summary>
        /// Tag 2. These are the linked projects to start receiving messages for.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public LinkedProjectsDto AddedProjectIds { get; set; }

        /// <summary>
        /// Tag 3. These are the linked projects to stop receiving messages for.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public LinkedProjectsDto RemovedProjectIds { get; set; }
    }
}
