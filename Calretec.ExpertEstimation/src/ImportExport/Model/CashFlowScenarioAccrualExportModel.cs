/*
 * Data contract, serialized as CashFlowScenarioAccrual, that holds the settings of one accrual:
 * its type, a day count, a reference, a period and an optional start date.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="CashFlowScenario"/>.
    /// </summary>
    [DataContract(Name = "CashFlowScenarioAccrual", Namespace = "http://estimation.example/ExpertEstimation")]
    public class CashFlowScenarioAccrualExportModel
    {
        [DataMember]
        public AccrualType AccrualType { get; set; }

        [DataMember]
        public int Days { get; set; }

        [DataMember]
        public AccrualReference Reference { get; set; }

        [DataMember]
        public AccrualPeriod Period { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
