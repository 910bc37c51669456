/*
 * Data contract, serialized as AdvancedDeferredCost, for one dated cost entry with an id, a
 * description and an optional value; CashFlowScenarioOptionsExportModel carries these in its
 * AdvancedDeferredCosts array.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="AdvancedDeferredCost"/>.
    /// </summary>
    [DataContract(Name = "AdvancedDeferredCost", Namespace = "http://estimation.example/ExpertEstimation")]
    public class AdvancedDeferredCostExportModel
    {
        [DataMember]
        public Guid Id { get; set; }
        
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal? Value { get; set; }
    }
}
