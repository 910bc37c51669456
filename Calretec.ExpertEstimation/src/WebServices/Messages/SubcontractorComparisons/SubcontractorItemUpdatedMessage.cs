/*
 * Sends updated subcontractor DTOs keyed by Guid for one comparison in a project. The dictionary
 * has only a protobuf tag and no DataMember, so the DataContract serializer leaves it out and only
 * protobuf-net carries it. With OverwriteList, protobuf-net replaces the dictionary contents on
 * read.
 */
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when a <c>SubcontractorComparisonItemDto</c> in the list <c>SubcontractorComparisonDto.Items</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorItemUpdatedMessage : ProjectScopedMessage
    {
        private SubcontractorItemUpdatedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// The dictionary is stored as given, with no null check and no copy.
        /// </summary>
        public SubcontractorItemUpdatedMessage(Guid projectId, Guid subcontractorComparisonId, Dictionary <Guid, SubcontractorDto> itemDtoById) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            ItemDtoById = itemDtoById;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        /// <summary>
        /// Contains the updated <c>SubcontractorDto</c> by Id.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, SubcontractorDto> ItemDtoById { get; private set; } = new();
    }
}
