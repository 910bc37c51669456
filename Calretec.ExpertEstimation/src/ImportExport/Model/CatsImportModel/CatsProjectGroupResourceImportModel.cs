using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel
{
	[Serializable]
	[XmlType("group")]
	public class CatsProjectGroupResourceImportModel
	{
		[XmlAttribute(AttributeName = "name")]
		public string Name { set; get; }

		/// <summary>
		/// The amount of white space that is in front of this group.
		///             
		/// This indicates its relationship with other Groups.
		///
		/// For example: If <group level> = "1" [the level of the first group], 
		/// and the level of the next one [on the line below it] = "2", 
		/// then the second group is a sub group of the first group.
		/// </summary>
		[XmlAttribute(AttributeName = "level")]
		public int Level { set; get; }

		/// <summary>
		/// Level sets the nesting: a group sits under the nearest earlier group whose level is
		/// lower.
		/// </summary>
		[XmlAttribute(AttributeName = "description")]
		public string Description { set; get; }

		/// <summary>
		///	//The Units that the rate is measured in.
		/// </summary>
		[XmlAttribute(AttributeName = "unit")]
		public string Unit { set; get; }

		/// <summary>
		/// Raw quantity text; the Quantity property below returns null when it cannot be parsed.
		/// </summary>
		[XmlAttribute(AttributeName = "quantity")]
		public string _quantity { set; get; }

		/// <summary>
		/// Parsed with the invariant culture on every read; null when missing or invalid.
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

		/// <summary>
		/// Major Group - cont:gives scheduledata.groups.group("major_grp")
		/// </summary>
		[XmlAttribute(AttributeName = "sortcode1")]
		public string CategoryName { set; get; }

		/// <summary>
		/// Minor Group - contains: scheduledata.groups.group("minor_grp")
		/// </summary>
		[XmlAttribute(AttributeName = "sortcode2")]
		public string SubCategoryName { set; get; }

		/// <summary>
		/// The makeup element wraps "row" elements, one per estimate line of this group.
		/// </summary>
		[XmlArray("makeup")]
		public CatsProjectEstimateLineImportModel[] EstimateLines { set; get; }
	}
}
