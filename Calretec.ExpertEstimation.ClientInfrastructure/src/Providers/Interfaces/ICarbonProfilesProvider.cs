using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
	/// <summary>
	/// Project carbon profiles and factors, with name checks so names stay unique.
	/// </summary>
	public interface ICarbonProfilesProvider : IProjectModelDataProvider
	{
		bool TryGetProfile(Guid id, out CarbonProfileDataModel profile);
		/// <summary>
		/// The profile's own Id is passed so keeping its current name still counts as available.
		/// </summary>
		bool IsNameAvailable(Guid profileId, string newName);
		IReadOnlyDictionary<string, CarbonProfileDataModel> GetCarbonProfilesByName();
		IReadOnlyCollection<CarbonProfileDataModel> GetAllProfiles();
		IReadOnlyCollection<CarbonProfileDataModel> GetProfilesById(Guid[] ids);
		IReadOnlyCollection<CarbonFactorDataModel> GetAllFactors();
		IReadOnlyCollection<CarbonFactorDataModel> GetFactorsById(Guid[] ids);

		/// <summary>
		/// The Id of the <see cref="LockScopeDetails"/> record  used for locking carbon factor writes
		/// </summary>
		Guid FactorsLockId { get; }

		/// <summary>
		/// Lookup for factor Ids by grouping name
		/// </summary>
		IDictionary<string, Guid> FactorIdByGrouping { get; }

		/// <summary>
		/// Get a factor by its <paramref name="id"/>
		/// </summary>
		CarbonFactorDataModel GetFactorById(Guid id);

		/// <summary>
		/// A cheaper check than loading every profile.
		/// </summary>
		bool HasAtLeastOneProfile();
	}
}
