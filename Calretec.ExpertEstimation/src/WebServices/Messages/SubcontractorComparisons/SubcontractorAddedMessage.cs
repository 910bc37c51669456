/*
 * Announces a subcontractor added to one subcontractor comparison in a project. It carries the
 * comparison id and the subcontractor's DTO.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    [ProtoContract]
    [DataContract]
    public sealed class SubcontractorAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The constructor is private, so other code must build the message with its ids and DTO;
        /// protobuf-net can still call it.
        /// </summary>
        private SubcontractorAddedMessage() : base(Guid.Empty)
        {
            ;
        }

        public SubcontractorAddedMessage(Guid projectId, Guid subcontractorComparisonId, SubcontractorDto dto) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            Dto = dto;
        }

        /// <summary>
        /// Both members have private setters, so after construction only deserialization writes
        /// them.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public SubcontractorDto Dto { get; private set; }
    }
}
