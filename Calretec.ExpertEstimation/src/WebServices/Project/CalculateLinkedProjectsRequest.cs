/*
 * Request message naming one project whose linked projects are to be calculated. It serializes
 * both as a DataContract and as protobuf.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Project
{
    /// <summary>
    /// Calculates the projects linked to a project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class CalculateLinkedProjectsRequest : IRequest
    {
        /// <summary>
        /// Protobuf field 1. It stays Guid.Empty unless the sender sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }
    }
}
