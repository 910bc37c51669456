/*
 * Declares one query that returns a GetUnitsResponse for a given project id.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    using Calretec.ExpertEstimation.Dtos.Units.Query;
    using System;

    public interface IUnitsQueryDomainService
    {
        GetUnitsResponse GetUnits(Guid projectId);
    }
}
