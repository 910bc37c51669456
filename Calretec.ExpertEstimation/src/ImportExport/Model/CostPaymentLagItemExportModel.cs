/*
 * Records one item's cost payment lag for export: an integer CostDelay plus an IsInheriting flag
 * kept beside it.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "CostPaymentLagItem", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CostPaymentLagItemExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public int CostDelay { get; set; }

        [DataMember]
        public bool IsInheriting { get; set; }
    }
}
