/*
 * Exposes a Guid for the effective parent, read-only.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveEffectiveParent
    {
        Guid EffectiveParentId { get; }
    }
}
