/*
 * Adds a settable integer Version and an IncrementVersion method to IEntity.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IAggregate : IEntity
    {
        int Version { get; set; }

        void IncrementVersion();
    }
}
