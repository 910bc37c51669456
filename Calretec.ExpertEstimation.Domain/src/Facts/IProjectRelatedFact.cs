/*
 * Fact tied to a project, exposing that project's id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts
{
    public interface IProjectRelatedFact : IFact
    {
        Guid ProjectId { get; }
    }
}
