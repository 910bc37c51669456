using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Metadata
{
    public class CalculateMetadata
    {
        /// <summary>
        /// A missing key leaves ScheduledCalculationType null, not empty. The stored value must be
        /// a List of ScheduledCalculationType or the cast throws.
        /// </summary>
        public CalculateMetadata(IDictionary<string, object> metadata)
        {
            // This might be the case if we're adding a new escalation or general calculation.
            if(!metadata.ContainsKey("CalculationType"))
            {
                return;
            }

            ScheduledCalculationType = ((List<ScheduledCalculationType>) metadata["CalculationType"]).ToHashSet();
        }

        public HashSet<ScheduledCalculationType> ScheduledCalculationType { get; set; }
    }
}
