/*
 * Export record for one progress claim date together with a free-text comment about it.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProgressClaimDate", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProgressClaimDateExportModel
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }
}
