/*
 * Records that a code allocates a given estimate line under a schedule item, with an allocation
 * type that is the only value that can change after construction. JSON and protobuf use the
 * constructor and surrogate marked on the class.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Newtonsoft.Json;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;

[ProtoContract(Surrogate = typeof(CodeDirectScheduleCostEstimateLineAllocationSurrogate))]
public class CodeDirectScheduleCostEstimateLineAllocation : ICodeDirectScheduleCostEstimateLineAllocation
{
    /// <summary>
    /// Leaves both ids as Guid.Empty and the type at the enum's default value.
    /// </summary>
    public CodeDirectScheduleCostEstimateLineAllocation()
    {
    }

    [JsonConstructor]
    public CodeDirectScheduleCostEstimateLineAllocation(
        Guid scheduleItemId,
        Guid estimateLineId,
        CodeAllocationType allocationType)
    {
        ScheduleItemId = scheduleItemId;
        EstimateLineId = estimateLineId;
        AllocationType = allocationType;
    }

    public Guid ScheduleItemId { get; private set; }
    public Guid EstimateLineId { get; private set; }
    public CodeAllocationType AllocationType { get; private set; }

    /// <summary>
    /// The early return on an equal value leaves the result the same as a plain assignment.
    /// </summary>
    public void SetAllocationType(CodeAllocationType allocationType)
    {
        if (AllocationType == allocationType) return;
        AllocationType = allocationType;
    }
}
