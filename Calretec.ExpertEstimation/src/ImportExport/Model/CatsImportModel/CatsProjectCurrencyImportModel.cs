/*
 * Maps one currency element of a CATS project XML file, as read by XmlSerializer, to a currency
 * code and a decimal conversion rate.
 */
using System;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel
{
    [Serializable]
    [XmlType("currency")]
    public class CatsProjectCurrencyImportModel
    {
        [XmlAttribute(AttributeName = "currency_code")]
        public string CurrencyCode { set; get; }

        [XmlAttribute(AttributeName = "currency_rate")]
        public decimal CurrencyRate { set; get; }
    }
}
