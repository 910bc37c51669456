using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Metadata
{
    public class AccrualTypeMetadata
    {
        /// <summary>
        /// A missing key leaves AccrualType at its enum default. A present key must hold an
        /// AccrualType value or the cast throws.
        /// </summary>
        public AccrualTypeMetadata(IDictionary<string, object> metadata)
        {
            // this should only be the case when we create new CashFlowScenarios, in this case we accept the default value (the value from CashFlowScenario).
            if(!metadata.ContainsKey("AccrualType"))
            {
                return;
            }

            AccrualType = (AccrualType) metadata["AccrualType"];
        }

        public AccrualType AccrualType { get; set; }
    }
}
