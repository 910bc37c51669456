/*
 * Request message wrapping one MarginDto that replaces the current project's margins. It carries
 * no project id of its own.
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
    /// Replaces the margins of the current project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateProjectMarginsRequest : IRequest
    {
        /// <summary>
        /// Protobuf field 1. Being a reference, it is null unless the sender sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public MarginDto Margins { get; set; }
    }
}
