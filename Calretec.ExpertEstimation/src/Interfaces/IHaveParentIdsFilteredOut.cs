/*
 * Exposes a mutable list of parent Guids that were filtered out.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveParentIdsFilteredOut
    {
        List<Guid> ParentIdsFiltered { get; }
    }
}
