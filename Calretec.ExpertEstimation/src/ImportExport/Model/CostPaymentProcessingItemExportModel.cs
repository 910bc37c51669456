/*
 * Records how one item's cost payments accrue for export, as an accrual type, reference and period
 * with a day count and optional start date, plus an IsInheriting flag; StartDate is nullable so a
 * missing date stays distinct from DateTime.MinValue.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "CostPaymentProcessingItem", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CostPaymentProcessingItemExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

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

        [DataMember]
        public bool IsInheriting { get; set; }
    }
}
