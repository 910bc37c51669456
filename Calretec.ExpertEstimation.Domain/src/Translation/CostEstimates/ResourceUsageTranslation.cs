using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Translation.CostEstimates
{
    /// <summary>
    /// Copies a calculated resource usage into its DTO; the DTO gets its own dictionaries.
    /// </summary>
    public static class ResourceUsageTranslation
    {
        /// <summary>
        /// A null usage gives a null DTO.
        /// </summary>
        public static ResourceUsageDto ToDto(this IReadOnlyResourceUsage resourceUsage)
        {
            if (resourceUsage == null)
                return null;

            return new ResourceUsageDto
            {
                ResourceQuantities = new Dictionary<System.Guid, decimal>(resourceUsage.ResourceQuantities),
                UnitQuantities = new Dictionary<string, decimal>(resourceUsage.UnitQuantities)
            };
        }
    }
}
