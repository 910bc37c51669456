/*
 * Records one dated progress value for a schedule item, with that value also given as a percentage
 * of the estimated total; the date is kept as text.
 */
using Calretec.ExpertEstimation.Enums;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "ItemProgressPerDate")]
    public class ItemProgressPerDate
    {
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public decimal PercentageOfEstimatedTotal { get; set; }
    }
}
