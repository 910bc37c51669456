using System;
using System.Xml;
using System.Globalization;
using System.Text;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion85
{
	[Migrator(migratorNumber: 85)]
	public sealed class MigrateProjectMarginFromOverallAndCorporateToCollection : IExportModelMigration
	{
		public XmlDocument Migrate(XmlDocument source)
		{
			// Only the first Margin element is migrated; documents without one pass through
			// unchanged.
			var nodeList = source.GetElementsByTagName("Margin");

			if (nodeList.Count == 0)
				return source;

			// Wrapper for the serialized margin list, inserted under Margin in name order.
			var meatNode = XMLHelper.CreateElement(source, "ProjectMargins");
			var node = nodeList[0];

			// current known margins to transform
			var overallMargin = GetProjectMargin(MarginConstants.Overall, node);
			// Missing or unparsable values fall back to 0 and the enum's default calculation type,
			// since TryParse results are ignored.
			var corporateMargin = GetProjectMargin(MarginConstants.Corporate, node);

			// combine processed margins with default margins for the remaining types
			var margins = CreateMargins(overallMargin, corporateMargin).ToArray();

			// write margins to node as xml
			WriteCollectionToNode(meatNode, margins);

			// insert the meat node into the margin node in order
			XMLHelper.InsertChildNodeInOrder(node, meatNode);

			return source;
		}

		/// <summary>
		/// Creates a Margin model for all known margin types from existing margins and default values.
		/// </summary>
		public static ICollection<ProjectMarginExportModel> CreateMargins(params ProjectMarginExportModel[] margins)
		{
			// ignore default margins already in the list
			var alreadyIncludedIds = margins.Select(item => item.Id).ToArray();

			// create new margins, for the values that don't exist
			var newMarginTypes = MarginConstants.AllMargins
				.Where(item => !alreadyIncludedIds.Contains(item.Id))
				.Select(CreateNewMarginType)
				.ToArray();

			var allMargins = new List<ProjectMarginExportModel>(margins);
			allMargins.AddRange(newMarginTypes);
			return allMargins;
		}

		/// <summary>
		/// New margins start at zero on total cost, enabled only when the constant says so by
		/// default.
		/// </summary>
		private static ProjectMarginExportModel CreateNewMarginType(MarginConstant margin) =>
			ProjectMarginExportModel.Create(
				margin: margin,
				value: 0,
				type: MarginCalculationType.OnTotalCost,
				isApplied: margin.EnabledByDefault);

		private static ProjectMarginExportModel GetProjectMargin(MarginConstant margin, XmlNode marginXmlNode)
		{
			decimal.TryParse(XMLHelper.FindSingleNode(marginXmlNode, margin.Name + "MarginPercentage")?.InnerText, NumberStyles.Number, CultureInfo.InvariantCulture, out var value);
			Enum.TryParse(XMLHelper.FindSingleNode(marginXmlNode, margin.Name + "MarginCalculationType")?.InnerText, out MarginCalculationType marginCalcType);
			return ProjectMarginExportModel.Create(margin, value, marginCalcType, isApplied: margin.EnabledByDefault);
		}

		private static void WriteCollectionToNode<T>(XmlNode node, IReadOnlyCollection<T> items)
		{
			var stringBuilder = new StringBuilder();

			var settings = new XmlWriterSettings
			{
				OmitXmlDeclaration = true,
				ConformanceLevel = ConformanceLevel.Fragment
			};

			using (var writer = XmlWriter.Create(stringBuilder, settings))
			{
				// One serializer for T is reused per item; items are written as sibling fragments,
				// which is why ConformanceLevel.Fragment is needed.
				var serializer = new DataContractSerializer(typeof(T));

				foreach (var item in items)
				{
					serializer.WriteObject(writer, item);
				}

				writer.Flush();
			}

			// Replaces any existing content of the node with the serialized list.
			node.InnerXml = stringBuilder.ToString();
		}
	}
}
