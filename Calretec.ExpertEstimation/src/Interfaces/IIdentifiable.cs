/*
 * Exposes a read-only Guid Id that identifies the implementer.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IIdentifiable
    {
        Guid Id { get; }
    }
}
