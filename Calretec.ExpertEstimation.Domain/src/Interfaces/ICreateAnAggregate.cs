/*
 * Creates an aggregate for the project whose id is given.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface ICreateAnAggregate
    {
        void Create(Guid projectId);
    }
}
