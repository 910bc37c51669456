/*
 * Describes one project's header data as a flat record for protobuf-net and data contract
 * serialization. This covers its identity, folder and lock, client, type and status, dates, total,
 * currency and access flags. It has no behaviour, and every member is an auto-property with a
 * fixed protobuf tag from 1 to 23.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProjectMetadataDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Guid FolderId { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public Guid LockId { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string Client { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public ProjectType ProjectType { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public ProjectStatus ProjectStatus { get; set; }

        /// <summary>
        /// Created, ProjectTotal, SubmissionDueDate and SubmittedDate are nullable, so null marks a
        /// value that was not set. LastModifiedDate is not nullable and always holds a
        /// DateTimeOffset.
        /// </summary>
        [ProtoMember(9)]
        [DataMember]
        public DateTimeOffset? Created { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public decimal? ProjectTotal { get; set; }

        [ProtoMember(11)]
        [DataMember]
        public string TenderNumber { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public bool IsProtected { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public string ProjectReferenceCode { get; set; }

        [ProtoMember(14)]
        [DataMember]
        public DateTimeOffset LastModifiedDate { get; set; }

        /// <summary>
        /// protobuf-net matches fields by these tag numbers, so changing an existing number breaks
        /// data written earlier.
        /// </summary>
        [ProtoMember(15)]
        [DataMember]
        public int Version { get; set; }

        [ProtoMember(16)]
        [DataMember]
        public DateTimeOffset? SubmissionDueDate { get; set; }

        [ProtoMember(17)]
        [DataMember]
        public DateTimeOffset? SubmittedDate { get; set; }

        [ProtoMember(18)]
        [DataMember]
        public bool IsArchived { get; set; }

        [ProtoMember(19)]
        [DataMember]
        public ProjectProductType ProductType { get; set; }

        /// <summary>
        /// Like ProjectBaseCurrency in ProjectCurrencyPropertiesDto, this is a string, and nothing
        /// in this class keeps the two in step.
        /// </summary>
        [ProtoMember(20)]
        [DataMember]
        public string ProjectBaseCurrency { get; set; }

        [ProtoMember(21)]
        [DataMember]
        public string CreatedBy { get; set; }

        [ProtoMember(22)]
        [DataMember]
        public string ProjectNameForReporting { get; set; }

        /// <summary>
        /// A new member takes the next free tag, 24 onward, so existing tags keep their meaning.
        /// </summary>
        [ProtoMember(23)]
        [DataMember]
        public bool AllowReadOnlyAccess { get; set; }
    }
}
