/*
 * Carries a direct allocation of a percentage to a schedule item across protobuf serialization. It
 * maps the entity's own id, the schedule item id, the allocated percentage and the allocation type
 * one to one with the entity in both directions. A null input gives a null output.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeDirectScheduleItemAllocationSurrogate
    {
        /// <summary>
        /// Wire tags 1 to 4 must stay fixed for stored data to keep deserializing into the same
        /// properties.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public Guid ScheduleItemId { get; }

        /// <summary>
        /// The decimal is carried as is; nothing here checks its range or scale.
        /// </summary>
        [ProtoMember(3)]
        public decimal AllocatedPercentage { get; }

        [ProtoMember(4)]
        public CodeAllocationType AllocationType { get; }

        /// <summary>
        /// Leaves Id and ScheduleItemId as Guid.Empty, AllocatedPercentage as 0 and AllocationType
        /// as the enum's zero value.
        /// </summary>
        public CodeDirectScheduleItemAllocationSurrogate()
        {
        }

        public CodeDirectScheduleItemAllocationSurrogate(
            Guid id,
            Guid scheduleItemId,
            decimal allocatedPercentage,
            CodeAllocationType allocationType
        )
        {
            Id = id;
            ScheduleItemId = scheduleItemId;
            AllocatedPercentage = allocatedPercentage;
            AllocationType = allocationType;
        }

        /// <summary>
        /// Copies all four values unchanged, in the order the surrogate constructor expects: Id,
        /// ScheduleItemId, percentage, then type.
        /// </summary>
        public static implicit operator CodeDirectScheduleItemAllocationSurrogate(
            CodeDirectScheduleItemAllocation value
        )
        {
            return value != null
                       ? new CodeDirectScheduleItemAllocationSurrogate(
                                                                        value.Id,
                                                                        value.ScheduleItemId,
                                                                        value.AllocatedPercentage,
                                                                        value.AllocationType
                                                                      )
                       : null;
        }


        /// <summary>
        /// Goes through the entity constructor, so a percentage that constructor rejects would fail
        /// here during deserialization too.
        /// </summary>
        public static implicit operator CodeDirectScheduleItemAllocation(
            CodeDirectScheduleItemAllocationSurrogate value
        )
        {
            return value != null
                       ? new CodeDirectScheduleItemAllocation(
                                                               value.Id,
                                                               value.ScheduleItemId,
                                                               value.AllocatedPercentage,
                                                               value.AllocationType
                                                             )
                       : null;
        }
    }
}
