/*
 * Records a percentage and allocation type that a code assigns to a schedule item, identified by
 * its own Id. Code uses that Id both to reject duplicates and to remove allocations. Percentage
 * and type can be changed later.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Newtonsoft.Json;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;

[ProtoContract(Surrogate = typeof(CodeDirectScheduleItemAllocationSurrogate))]
public class CodeDirectScheduleItemAllocation : ICodeDirectScheduleItemAllocation
{
    public CodeDirectScheduleItemAllocation()
    {
    }

    /// <summary>
    /// Every call generates a new random Id, so two allocations built from the same arguments are
    /// still distinct.
    /// </summary>
    public CodeDirectScheduleItemAllocation(Guid scheduleItemId, decimal allocatedPercentage, CodeAllocationType allocationType)
    {
        Id = Guid.NewGuid();
        ScheduleItemId = scheduleItemId;
        AllocatedPercentage = allocatedPercentage;
        AllocationType = allocationType;
    }

    /// <summary>
    /// Chains to the constructor above, which generates an Id, and then overwrites it with the
    /// stored one, so a deserialized allocation keeps its persisted Id.
    /// </summary>
    [JsonConstructor]
    public CodeDirectScheduleItemAllocation(Guid id, Guid scheduleItemId, decimal allocatedPercentage, CodeAllocationType allocationType) :
        this(scheduleItemId, allocatedPercentage, allocationType)
    {
        Id = id;
    }

    public Guid Id { get; private set; }
    public Guid ScheduleItemId { get; private set; }
    public decimal AllocatedPercentage { get; private set; }
    public CodeAllocationType AllocationType { get; private set; }

    /// <summary>
    /// No range check is made, so any decimal, including negatives or values above 100, is stored.
    /// </summary>
    public void SetAllocatedPercentage(decimal allocatedPercentage)
    {
        if (AllocatedPercentage == allocatedPercentage) return;

        AllocatedPercentage = allocatedPercentage;
    }

    public void SetAllocationType(CodeAllocationType allocationType)
    {
        if (AllocationType == allocationType) return;

        AllocationType = allocationType;
    }
}
