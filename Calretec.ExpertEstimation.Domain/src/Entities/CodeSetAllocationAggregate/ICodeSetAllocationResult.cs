/*
 * Persistable group of per-code allocation results for one code set, which CodeSetId identifies.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate
{
    public interface ICodeSetAllocationResult : IGetPersisted
    {
        Guid CodeSetId { get; set; }
        List<ICodeAllocationResult> Items { get; set; }
    }
}
