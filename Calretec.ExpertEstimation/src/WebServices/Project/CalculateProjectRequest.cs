/*
 * Request message naming the project to calculate and whether the whole calculation is redone.
 * Both fields serialize as DataContract members and as protobuf fields 1 and 2.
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
    /// Calculates a project; Force recalculates everything instead of only what changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class CalculateProjectRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Defaults to false, so only the changed parts are recalculated unless a caller sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public bool Force { get; set; }
    }
}
