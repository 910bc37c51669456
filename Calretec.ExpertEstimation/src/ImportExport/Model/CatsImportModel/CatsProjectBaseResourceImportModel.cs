using System;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel
{
	/// <summary>
	/// The XmlType name "resource" must match the element names used inside the "resources" array
	/// of the project file.
	/// </summary>
	[Serializable]
	[XmlType("resource")]
	public class CatsProjectBaseResourceImportModel
	{
		/// <summary>
		/// The Resource ID as per the Database.
		/// </summary>
		[XmlAttribute(AttributeName = "name")]
		public string Name { set; get; }

		[XmlAttribute(AttributeName = "type")]
		public string ResourceType { set; get; }

		/// <summary>
		/// The Resource Description as per the Database.
		/// </summary>
		[XmlAttribute(AttributeName = "description")]
		public string Description { set; get; }

		/// <summary>
		/// Parsed by XmlSerializer as an xs:decimal, so a value outside that lexical form makes
		/// deserialization fail rather than yield null.
		/// </summary>
		[XmlAttribute(AttributeName = "baserate")]
		public decimal BaseRate { set; get; }

		/// <summary>
		/// Compare with the codes in the project's currency list to convert the base rate.
		/// </summary>
		[XmlAttribute(AttributeName = "iso_currency_code")]
		public string CurrencyCode { set; get; }

		/// <summary>
		/// The Plug characteristic for the Base and Group resources.
		/// If this is set to "TRUE" then the item will be excluded from the "subtotal".
		/// </summary>
		[XmlAttribute(AttributeName = "plugged")]
		public string Plugged { set; get; }

		/// <summary>
		/// The Units that the resource is measured in.
		/// </summary>
		[XmlAttribute(AttributeName = "unit")]
		public string Unit { set; get; }

		/// <summary>
		/// The sort code fields are mapped to category names.
		/// </summary>
		[XmlAttribute(AttributeName = "sortcode1")]
		public string CategoryName { get; set; }

		[XmlAttribute(AttributeName = "sortcode2")]
		public string SubCategoryName { get; set; }
	}
}
