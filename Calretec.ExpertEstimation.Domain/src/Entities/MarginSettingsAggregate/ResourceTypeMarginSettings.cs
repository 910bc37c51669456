/*
 * Holds two margin percentages for one resource type.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Serilog;
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceTypeMarginSettingsSurrogate))]
    public class ResourceTypeMarginSettings : IResourceTypeMarginSettings, IGetPersisted
    {
        public ResourceTypeMarginSettings()
        {
        }

        public ResourceTypeMarginSettings(decimal riskOpportunitiesMarginPercentage, decimal premarginAdjustmentsMarginPercentage)
        {
            RiskOpportunitiesMarginPercentage = riskOpportunitiesMarginPercentage;
            PremarginAdjustmentsMarginPercentage = premarginAdjustmentsMarginPercentage;
        }

        /// <summary>
        /// Range is only checked by code that validates data annotations; the constructor and
        /// setter accept any value, such as 12.5.
        /// </summary>
        [Range(-9.9999, 9.9999)]
        public decimal RiskOpportunitiesMarginPercentage { get; set; }

        /// <summary>
        /// Uses the same bounds as the risk and opportunities percentage.
        /// </summary>
        [Range(-9.9999, 9.9999)]
        public decimal PremarginAdjustmentsMarginPercentage { get; set; }
    }
}
