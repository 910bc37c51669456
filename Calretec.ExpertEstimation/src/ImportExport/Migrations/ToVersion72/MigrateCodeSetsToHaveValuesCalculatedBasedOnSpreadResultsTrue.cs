/*
 * Adds a ValuesCalculatedBasedOnSpreadResults child with text true to every CodeSet element in the
 * document, at any depth. A null document, or one without a root element, comes back unchanged.
 */
using System;
using System.Collections;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion72
{
    [Migrator(72)]
    public class MigrateCodeSetsToHaveValuesCalculatedBasedOnSpreadResultsTrue : IExportModelMigration
    {
        public XmlDocument Migrate(XmlDocument source)
        {
            if (source?.DocumentElement == null)
            {
                return source;
            }

            IEnumerator codeSetNodesEnumerator = source.GetElementsByTagName("CodeSet").GetEnumerator();
            while (codeSetNodesEnumerator != null && codeSetNodesEnumerator.MoveNext())
            {
                var currentNode = codeSetNodesEnumerator.Current as XmlNode;
                if (currentNode == null)
                {
                    throw new ArgumentNullException("item");
                }
                XmlElement valuesCalculatedBasedOnSpreadResults =
                    XMLHelper.CreateElementWithValue(source, "ValuesCalculatedBasedOnSpreadResults", "true", null, null);

                // AppendChild places the new flag after all of the set's existing children.
                currentNode.AppendChild(valuesCalculatedBasedOnSpreadResults);
            }

            return source;
        }
    }
}
