using System;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion84
{
	[Migrator(migratorNumber: 84)]
	public sealed class AddIdToMatrixAndMatrixCostEstimateTemplate : IExportModelMigration
	{
		public XmlDocument Migrate(XmlDocument source)
		{
			InsertIdField(source, "Matrix");
			InsertIdField(source, "MatrixCostEstimateTemplate");

			return source;
		}

		private static void InsertIdField(XmlDocument source, string tagName)
		{
			// find all matrix tags
			var nodes = source.GetElementsByTagName(tagName);

			// only need to perform actions if the old tag name exists in the xml
			if (nodes.Count == 0)
				return;

			// for each matrix tag. 
			foreach (XmlNode node in nodes)
			{
				// a new id will be created for each
				var idNode = XMLHelper.CreateElementWithValue(source, "Id", Guid.NewGuid().ToString());
				// Inserted in name order so Id sits where the sorted child layout expects it.
				XMLHelper.InsertChildNodeInOrder(node, idNode);
			}
		}
	}
}
