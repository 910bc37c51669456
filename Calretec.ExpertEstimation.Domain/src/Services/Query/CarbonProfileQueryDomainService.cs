/*
 * Serves read-only carbon profile queries for a project. Each method loads the project's profile
 * aggregate through GetForRead, maps its profiles and factors to DTOs, and packs them into one
 * response with the aggregate's factor-by-grouping map and factors lock id.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Models.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
  public sealed class CarbonProfileQueryDomainService :
    DomainService,
    ICarbonProfileQueryDomainService
  {
    private readonly ICarbonProfileRepository _carbonProfileRepository;

    public CarbonProfileQueryDomainService(
      ICarbonProfileRepository carbonProfileRepository)
    {
      _carbonProfileRepository = carbonProfileRepository;
    }

    /// <summary>
    /// Returns every profile in the aggregate, so the response mirrors the whole stored state for
    /// the project.
    /// </summary>
    public GetGetProfilesResponse GetProfiles(Guid projectId)
    {
      var item = _carbonProfileRepository.GetForRead(projectId);
      var profiles = item
        .ItemsById.Values
        .Select(CarbonProfileDto.Create)
        .ToArray();
      var factors = item
        .FactorsById.Values
        .Select(CarbonFactorDto.Create)
        .ToArray();
      return new GetGetProfilesResponse(profiles, factors, item.FactorIdByGrouping,
        item.FactorsLockId);
    }

    public GetGetProfilesResponse GetProfilesById(Guid projectId, Guid[] profileIds)
    {
      var item = _carbonProfileRepository.GetForRead(projectId);
      // Only the profiles that TryGetMany yields for profileIds are returned. Factors, the
      // grouping map and the lock id still cover the whole project, exactly as GetProfiles returns
      // them.
      var profiles = item.ItemsById.TryGetMany(profileIds).Select(CarbonProfileDto.Create).ToArray();
      var factors = item
        .FactorsById.Values
        .Select(CarbonFactorDto.Create)
        .ToArray();

      return new GetGetProfilesResponse(profiles, factors, item.FactorIdByGrouping,
        item.FactorsLockId);
    }
  }
}
