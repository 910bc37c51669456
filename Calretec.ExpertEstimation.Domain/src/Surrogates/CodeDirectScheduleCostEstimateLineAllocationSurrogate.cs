/*
 * Carries one direct allocation that links a schedule item to a cost estimate line, with its
 * allocation type, across protobuf serialization. The entity is copied field by field into the
 * surrogate, and back again through the entity's constructor. A null on either side converts to
 * null.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeDirectScheduleCostEstimateLineAllocationSurrogate
    {
        /// <summary>
        /// Tags 1 to 3 identify these fields on the wire; changing them breaks reading data stored
        /// under the old tags.
        /// </summary>
        [ProtoMember(1)]
        public Guid ScheduleItemId { get; }

        [ProtoMember(2)]
        public Guid EstimateLineId { get; }

        [ProtoMember(3)]
        public CodeAllocationType AllocationType { get; }

        /// <summary>
        /// Leaves both ids as Guid.Empty and AllocationType as the enum's zero value until the
        /// fields are filled in.
        /// </summary>
        public CodeDirectScheduleCostEstimateLineAllocationSurrogate()
        {
        }

        public CodeDirectScheduleCostEstimateLineAllocationSurrogate(
            Guid scheduleItemId,
            Guid estimateLineId,
            CodeAllocationType allocationType
        )
        {
            ScheduleItemId = scheduleItemId;
            EstimateLineId = estimateLineId;
            AllocationType = allocationType;
        }

        /// <summary>
        /// Copies the three fields unchanged, so the surrogate holds exactly the entity's ids and
        /// allocation type.
        /// </summary>
        public static implicit operator CodeDirectScheduleCostEstimateLineAllocationSurrogate(
            CodeDirectScheduleCostEstimateLineAllocation value
        )
        {
            return value != null
                       ? new CodeDirectScheduleCostEstimateLineAllocationSurrogate(
                                                                                    value.ScheduleItemId,
                                                                                    value.EstimateLineId,
                                                                                    value.AllocationType
                                                                                  )
                       : null;
        }


        /// <summary>
        /// Rebuilds the entity through its constructor, so any rules that constructor enforces on
        /// the ids or type apply to deserialized data as well.
        /// </summary>
        public static implicit operator CodeDirectScheduleCostEstimateLineAllocation(
            CodeDirectScheduleCostEstimateLineAllocationSurrogate value
        )
        {
            return value != null
                       ? new CodeDirectScheduleCostEstimateLineAllocation(
                                                                           value.ScheduleItemId,
                                                                           value.EstimateLineId,
                                                                           value.AllocationType
                                                                         )
                       : null;
        }
    }
}
