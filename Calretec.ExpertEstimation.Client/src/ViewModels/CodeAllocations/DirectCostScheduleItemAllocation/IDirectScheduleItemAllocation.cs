/*
 * Read-only allocation of an item to one code in a code set, with its percentage and allocation
 * type; the identity comes from IIdentifiable.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation
{
    public interface IDirectScheduleItemAllocation : IIdentifiable
    {
        Guid CodeId { get; }
        Guid CodeSetId { get; }
        decimal AllocatedPercentage { get; }
        CodeAllocationType AllocationType { get; }
    }
}
