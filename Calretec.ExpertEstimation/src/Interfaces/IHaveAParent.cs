/*
 * Exposes the Guid of the parent, read-only.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveAParent
    {
        Guid ParentId { get; }
    }
}
