/*
 * Immutable response holding carbon profiles, carbon factors, a lookup from grouping string to
 * factor id, and the lock id tied to the factors; the constructor stores the given arrays and
 * dictionary as they are, without copying them.
 */
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Models.CarbonProfiles
{
   public sealed class GetGetProfilesResponse
   {
      public CarbonProfileDto[] Profiles { get; }
      public CarbonFactorDto[] Factors { get; }
      public IReadOnlyDictionary<string, Guid> FactorIdByGrouping { get; }
      public Guid FactorsLockId { get; }
      public GetGetProfilesResponse(
         CarbonProfileDto[] profiles,
         CarbonFactorDto[] factors,
         IReadOnlyDictionary<string, Guid> factorIdByGrouping,
         Guid factorsLockId)
      {
         Profiles = profiles;
         Factors = factors;
         FactorIdByGrouping = factorIdByGrouping;
         FactorsLockId = factorsLockId;
      }
   }
}
