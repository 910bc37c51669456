/*
 * Reports changed allocations of direct-cost schedule items for the codes of one code set. Each
 * list entry carries the item allocations of one code, and the code-set id travels as a separate
 * field.
 */
using Calretec.ExpertEstimation.Dtos.Codes;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class DirectCostScheduleItemCodeAllocationsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList replaces the initializer's list on protobuf decode; the public setter also
        /// lets a sender swap the whole list.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<CodeDirectScheduleItemAllocationsDto> ItemAllocationsPerCode { get; set; } = new List<CodeDirectScheduleItemAllocationsDto>();

        public DirectCostScheduleItemCodeAllocationsChangedMessage() : base(Guid.Empty) { }

        public DirectCostScheduleItemCodeAllocationsChangedMessage(Guid projectId, Guid codeSetId, CodeDirectScheduleItemAllocationsDto[] itemAllocationsPerCode) : base(projectId)
        {
            CodeSetId = codeSetId;
            // Copies the array; a null array throws ArgumentNullException.
            ItemAllocationsPerCode = itemAllocationsPerCode.ToList();
        }

        [DataMember]
        [ProtoMember(2)]
        public Guid CodeSetId { get; set; }
    }
}
