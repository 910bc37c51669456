/*
 * Margin percentages for one resource type, covering risk and opportunities and premargin
 * adjustments. Create copies the two percentages from any IResourceTypeMarginSettings and pairs
 * them with a given type.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ResourceTypeMarginSettingsDto : IResourceTypeMarginSettings
    {
        [ProtoMember(1)]
        [DataMember]
        public virtual ResourceType ResourceType { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal RiskOpportunitiesMarginPercentage { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal PremarginAdjustmentsMarginPercentage { get; set; }

        /// <summary>
        /// The type is taken from the resourceType argument, and only the two percentages are read
        /// from the source. A null source throws NullReferenceException.
        /// </summary>
        public static ResourceTypeMarginSettingsDto Create(ResourceType resourceType, IResourceTypeMarginSettings resourceTypeMarginSettings)
        {
            return new ResourceTypeMarginSettingsDto
            {
                ResourceType = resourceType,
                PremarginAdjustmentsMarginPercentage = resourceTypeMarginSettings.PremarginAdjustmentsMarginPercentage,
                RiskOpportunitiesMarginPercentage = resourceTypeMarginSettings.RiskOpportunitiesMarginPercentage
            };
        }
    }
}
