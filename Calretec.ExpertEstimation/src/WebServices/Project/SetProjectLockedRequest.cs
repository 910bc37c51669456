/*
 * Request message carrying a single lock flag for the current project. No project id travels with
 * it.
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
    /// Locks or unlocks the current project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SetProjectLockedRequest : IRequest
    {
        /// <summary>
        /// False unlocks, so a flag left unset asks for an unlock.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public bool IsLocked { get; set; }
    }
}
