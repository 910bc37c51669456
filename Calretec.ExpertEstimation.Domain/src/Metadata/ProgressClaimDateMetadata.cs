using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Metadata
{
    public class ProgressClaimDateMetadata
    {
        /// <summary>
        /// A missing key leaves Frequency at the enum default. A present value must be a
        /// CashFlowScenarioProgressClaimFrequency or the cast throws.
        /// </summary>
        public ProgressClaimDateMetadata(IDictionary<string, object> metadata)
        {
            // this should only be the case when we create new CashFlowScenarios, in this case we accept the default value (the value from CashFlowScenario).
            if(!metadata.ContainsKey("Frequency"))
            {
                return;
            }

            Frequency = (CashFlowScenarioProgressClaimFrequency) metadata["Frequency"];
        }

        public CashFlowScenarioProgressClaimFrequency Frequency { get; set; }
    }
}
