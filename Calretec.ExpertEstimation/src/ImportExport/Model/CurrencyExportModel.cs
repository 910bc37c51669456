/*
 * Maps an ISO 4217 currency list XML with XmlSerializer: the root element ISO_4217 holds a CcyTbl
 * element whose repeated CcyNtry children become CurrencyEntry objects. Unattributed properties
 * bind to child elements of the same name.
 */
using System;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [Serializable]
    [XmlRoot("ISO_4217")]
    public class Currencies
    {
        [XmlElement("CcyTbl")]
        public CurrencyTable CurrencyTable { get; set; }

        [XmlAttribute("Pblshd")]
        public string Pblshd { get; set; }
    }

    [Serializable]
    public class CurrencyTable
    {
        [XmlElement("CcyNtry")]
        public CurrencyEntry[] CurrencyEntry { get; set; }
    }

    [Serializable]
    public class CurrencyEntry
    {
        public string CtryNm { get; set; }
        public string CcyNm { get; set; }
        public string Ccy { get; set; }
    }
}
