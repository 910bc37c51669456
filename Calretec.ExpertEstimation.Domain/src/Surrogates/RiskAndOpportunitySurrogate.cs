/*
 * Stores one risk-and-opportunity line for protobuf serialization: a line number, a comment, five
 * nullable per-resource amounts and a nullable likelihood percentage. The two implicit operators
 * pass these eight values positionally between RiskAndOpportunity and this class, so both
 * constructors' parameter orders must stay aligned with the property list. Null input yields null.
 */
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class RiskAndOpportunitySurrogate
	{
		[ProtoMember(1)]
		public int LineNumber { get; }

		[ProtoMember(2)]
		public string Comment { get; }

		/// <summary>
		/// The amounts are nullable, so an unset column stays distinct from zero through a round
		/// trip, and protobuf writes no field for a null value.
		/// </summary>
		[ProtoMember(3)]
		public decimal? Labour { get; }

		[ProtoMember(4)]
		public decimal? Material { get; }

		[ProtoMember(5)]
		public decimal? Plant { get; }

		[ProtoMember(6)]
		public decimal? Subcontract { get; }

		[ProtoMember(7)]
		public decimal? Other { get; }

		[ProtoMember(8)]
		public decimal? PercentageLikely { get; }

		public RiskAndOpportunitySurrogate()
		{
		}

		public RiskAndOpportunitySurrogate(
			int lineNumber,
			string comment,
			decimal? labour,
			decimal? material,
			decimal? plant,
			decimal? subcontract,
			decimal? other,
			decimal? percentageLikely)
		{
			LineNumber = lineNumber;
			Comment = comment;
			Labour = labour;
			Material = material;
			Plant = plant;
			Subcontract = subcontract;
			Other = other;
			PercentageLikely = percentageLikely;
		}

		public static implicit
			operator RiskAndOpportunitySurrogate(RiskAndOpportunity value)
		{
			if (value is null)
			{
				return null;
			}

			return new RiskAndOpportunitySurrogate(
				value.LineNumber,
				value.Comment,
				value.Labour,
				value.Material,
				value.Plant,
				value.Subcontract,
				value.Other,
				value.PercentageLikely);
		}

		public static implicit operator
			RiskAndOpportunity(RiskAndOpportunitySurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			return new RiskAndOpportunity(
				value.LineNumber,
				value.Comment,
				value.Labour,
				value.Material,
				value.Plant,
				value.Subcontract,
				value.Other,
				value.PercentageLikely);
		}
	}
}
