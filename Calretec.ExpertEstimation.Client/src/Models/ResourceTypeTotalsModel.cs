using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Models
{
    /// <summary>
    /// The calculated totals of one part of the project (direct costs, overheads, ...) broken down
    /// by resource type, and their sum.
    /// </summary>
    public class ResourceTypeTotalsModel
    {
        public Dictionary<ResourceType, decimal> Totals { get; } = new Dictionary<ResourceType, decimal>();

        public decimal Total => Totals.Values.Sum();
    }
}
