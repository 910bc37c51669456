/*
 * Data contract for one dated deferred income entry, serialized as AdvancedDeferredIncome and
 * listed in the AdvancedDeferredIncome array of CashFlowScenarioOptionsExportModel.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="AdvancedDeferredIncome"/>.
    /// </summary>
    [DataContract(Name = "AdvancedDeferredIncome", Namespace = "http://estimation.example/ExpertEstimation")]
    public class AdvancedDeferredIncomeExportModel
    {
        [DataMember]
        public Guid Id { get; set; }
        
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal? Value { get; set; }

        /// <summary>
        /// Stored next to both Value and PercentageOfContractValue; both of those are nullable, so
        /// either may be absent from the serialized entry.
        /// </summary>
        [DataMember]
        public AdvancedDeferredIncomeCalculationMethodEnum CalculationMethod { get; set; }

        [DataMember]
        public decimal? PercentageOfContractValue { get; set; }
    }
}
