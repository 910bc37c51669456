/*
 * Exposes the caller's username and user, project, client and correlation ids; only UserId is
 * settable.
 */
using System;
namespace Calretec.ExpertEstimation.Domain
{
    public interface ICurrentContext
    {
        bool HasProjectId { get; }

        string Username { get; }

        Guid UserId { get; set; }

        Guid ProjectId { get; }

        int ClientId { get; }

        Guid CorrelationId { get; }
    }
}
