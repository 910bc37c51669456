/*
 * Identifies a subcontractor within a comparison to clone, with a DirectClone flag passed through
 * unchanged for the handler to interpret.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class CloneSubcontractorRequest : IRequest
    {
        /// <summary>
        /// Both ids are plain Guids; an unset one arrives as Guid.Empty.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid SubcontractorToCloneId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool DirectClone { get; set; }
    }
}
