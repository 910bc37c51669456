/*
 * Request details: user, client, correlation id and project, with HasProjectId telling whether a
 * project is present; UserId is the only settable member.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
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
