/*
 * Export record for one currency used in a project, keeping a conversion rate in each direction
 * against the base currency as two separate decimals that nothing here keeps reciprocal.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectCurrency", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectCurrencyExportModel
    {
        [DataMember]
        public string CurrencyCode { get; set; }

        [DataMember]
        public decimal BaseCurrencyToCurrency { get; set; }

        [DataMember]
        public decimal CurrencyToBaseCurrency { get; set; }
    }
}
