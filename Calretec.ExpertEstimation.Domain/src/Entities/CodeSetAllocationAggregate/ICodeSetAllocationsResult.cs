/*
 * Persistable top-level holder of a settable list of code set allocation results.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate
{
    public interface ICodeSetAllocationsResult : IGetPersisted
    {
        List<ICodeSetAllocationResult> Items { get; set; }
    }
}
