/*
 * Carries a resource type's two margin percentages in a protobuf contract and converts to and from
 * ResourceTypeMarginSettings through implicit operators, so serialization code can swap the domain
 * object for this shape and back. Both directions copy the two decimals unchanged and map null to
 * null.
 */
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class ResourceTypeMarginSettingsSurrogate
	{
		/// <summary>
		/// Field numbers 1 and 2 identify the values on the wire, so renumbering them stops data
		/// written earlier from being read back into the right property.
		/// </summary>
		[ProtoMember(1)]
		public decimal RiskOpportunitiesMarginPercentage { get; }

		[ProtoMember(2)]
		public decimal PremarginAdjustmentsMarginPercentage { get; }

		public ResourceTypeMarginSettingsSurrogate()
		{
		}

		public ResourceTypeMarginSettingsSurrogate(decimal riskOpportunitiesMarginPercentage, decimal premarginAdjustmentsMarginPercentage)
		{
			RiskOpportunitiesMarginPercentage = riskOpportunitiesMarginPercentage;
			PremarginAdjustmentsMarginPercentage = premarginAdjustmentsMarginPercentage;
		}

		public static implicit operator
			ResourceTypeMarginSettingsSurrogate(ResourceTypeMarginSettings value)
		{
			if (value is null)
			{
				return null;
			}

			return new ResourceTypeMarginSettingsSurrogate(
				value.RiskOpportunitiesMarginPercentage,
				value.PremarginAdjustmentsMarginPercentage);
		}

		public static implicit operator
			ResourceTypeMarginSettings(ResourceTypeMarginSettingsSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			return new ResourceTypeMarginSettings(value.RiskOpportunitiesMarginPercentage, value.PremarginAdjustmentsMarginPercentage);
		}
	}
}
