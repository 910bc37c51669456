/*
 * Export record for a named non-working period between a start date and a finish date; no check
 * here keeps the finish on or after the start.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "NonWorkingDay", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class NonWorkingDayExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime FinishDate { get; set; }
    }
}
