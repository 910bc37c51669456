/*
 * Narrows ICheck to checks tied to one project, identified by ProjectId.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks
{
    public interface IProjectRelatedCheck : ICheck
    {
        Guid ProjectId { get; }
    }
}
