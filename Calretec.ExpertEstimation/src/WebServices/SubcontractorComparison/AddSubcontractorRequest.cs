/*
 * Asks to add a subcontractor to the comparison named by its id, optionally copying the
 * self-performed subcontractor.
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
    public class AddSubcontractorRequest : IRequest
    {
        /// <summary>
        /// Tag numbers 1 to 3 define the protobuf wire layout; renumbering them breaks
        /// compatibility with existing senders.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public SubcontractorDto NewSubcontractor { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool CopySelfPerformedSubcontractor { get; set; }
    }
}
