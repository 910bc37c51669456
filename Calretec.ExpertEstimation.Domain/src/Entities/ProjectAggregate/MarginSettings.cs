/*
 * Holds two flags for contract value margins, filled by the JSON constructor or through a protobuf
 * surrogate. The public setters change the flags directly and raise no fact.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract(Surrogate = typeof(ProjectPropertiesMarginSettingsSurrogate))]
	public class MarginSettings
		: Entity
	{
		public MarginSettings()
		{
		}

		[JsonConstructor]
		public MarginSettings(bool includeProvisionalSumsInContractValueMargin,
			bool calculateContractValueMarginsAsOne)
		{
			IncludeProvisionalSumsInContractValueMargin = includeProvisionalSumsInContractValueMargin;
			CalculateContractValueMarginsAsOne = calculateContractValueMarginsAsOne;
		}

		public bool IncludeProvisionalSumsInContractValueMargin { get; set; }
		public bool CalculateContractValueMarginsAsOne { get; set; }
	}
}
