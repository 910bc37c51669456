using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel
{
    [Serializable]
    [XmlType("row")]
    public class CatsProjectEstimateLineImportModel
    {
        [XmlAttribute(AttributeName = "comment")]
        public  string       Description       { set; get; }
        [XmlAttribute(AttributeName = "name")]
        public  string       ResourceName      { set; get; }
        /// <summary>
        /// Kept as raw text so that a bad or empty quantity does not make the document fail;
        /// Quantity parses it when read.
        /// </summary>
        [XmlAttribute(AttributeName = "quantity")]
        public  string       _quantity            { set; get; }

        /// <summary>
        /// Returns null for missing or unparseable text. It has no setter, so XmlSerializer skips
        /// it. It parses with the invariant culture, so "1.5" is read the same on every
        /// machine.
        /// </summary>
        public decimal? Quantity
        {
            get
            {
                if (decimal.TryParse(_quantity, NumberStyles.Number, CultureInfo.InvariantCulture, out var quantity))
                {
	                return quantity;
                }

                return null;
            }
        }
    }
}
