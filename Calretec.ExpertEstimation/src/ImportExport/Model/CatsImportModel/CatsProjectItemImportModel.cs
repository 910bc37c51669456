/*
 * Maps one item element of the imported file onto properties through XmlSerializer attributes.
 * Numeric attributes are kept as raw text, and parsed decimal views of them are exposed.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel
{
	[Serializable]
	[XmlType("item", AnonymousType = false)]
	public class CatsProjectItemImportModel
	{
		[XmlAttribute("schedule")]
		public string ScheduleType { get; set; }

		[XmlAttribute("type")]
		public string ItemType { get; set; }

		[XmlAttribute("sequence")]
		public int LineNumber { get; set; }

		[XmlAttribute("itemnum")]
		public string ItemNumber { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

		[XmlAttribute("unit")]
		public string Unit { get; set; }

		/// <summary>
		/// Raw quantity text as read from the file; Quantity parses it on each access. As a
		/// read-only property, Quantity is not itself serialized.
		/// </summary>
		[XmlAttribute("quantity")]
		public string _quantity { get; set; }

		public decimal? Quantity
		{
			get
			{
				// Parses with the invariant culture, so the file's decimal separator is read
				// the same on every machine; unparsable text yields null.
				if (!decimal.TryParse(_quantity, NumberStyles.Number, CultureInfo.InvariantCulture, out var quantity))
					return null;

				return quantity;
			}
		}

		[XmlAttribute("pcvalue")]
		public string _provisionalSumValue { get; set; }

		/// <summary>
		/// Parsed the same way as Quantity: "1,234.50" gives 1234.50, while a missing or empty
		/// pcvalue gives null.
		/// </summary>
		public decimal? ProvisionalSumValue
		{
			get
			{
				if (!decimal.TryParse(_provisionalSumValue, NumberStyles.Number, CultureInfo.InvariantCulture, out var provisionalSumValue))
					return null;

				return provisionalSumValue;
			}
		}

		[XmlArray("makeup")]
		public CatsProjectEstimateLineImportModel[] EstimateLines { get; set; }
	}
}
