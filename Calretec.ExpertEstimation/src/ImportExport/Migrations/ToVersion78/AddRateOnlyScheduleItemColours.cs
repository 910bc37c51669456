/*
 * For each formatting entry whose colour key is one of three cost schedule state foregrounds, adds
 * a copy under the same parent with the key renamed to its rate only counterpart, and keeps the
 * original. Matching entries are collected first. Each one is then deep cloned, renamed through
 * _colourMigrationMap and inserted with XMLHelper.InsertChildNodeInOrder.
 */
using System.Linq;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion78
{
    [Migrator(78)]
    public class AddRateOnlyScheduleItemColours : IExportModelMigration
    {
        private const string ColourElementTagName = "Element";
        private const string FormattingElementTagName = "FormattingElement";

        /// <summary>
        /// Maps each old key to its new key; for example, an entry keyed
        /// CostScheduleStateCheckForeground gains a sibling keyed CheckRateOnlyForeground.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> _colourMigrationMap =
            new System.Collections.Generic.Dictionary<string, string>
            {
                { "CostScheduleStateUnfinishedForeground", "UnfinishedRateOnlyForeground" },
                { "CostScheduleStateCheckForeground", "CheckRateOnlyForeground" },
                { "CostScheduleStateFinishedForeground", "FinishedRateOnlyForeground" }
            };

        public XmlDocument Migrate(XmlDocument source)
        {
            if (source == null) { return null; }

            foreach (var formattingElement in CostScheduleStateColours(source))
            {
                XMLHelper.InsertChildNodeInOrder(formattingElement.ParentNode, CloneFormattingElement(formattingElement));
            }

            return source;
        }

        /// <summary>
        /// ToArray takes a snapshot because GetElementsByTagName returns a live list, and the
        /// clones inserted in Migrate would otherwise change it during the loop.
        /// </summary>
        private XmlNode[] CostScheduleStateColours(XmlDocument document) => 
            document
                .GetElementsByTagName(FormattingElementTagName)
                .Cast<XmlNode>()
                .Where(ElementShouldBeMigrated)
                .ToArray();

        /// <summary>
        /// Single throws if a FormattingElement has no child named Element, or more than one, and
        /// that stops the migration.
        /// </summary>
        private static XmlNode ElementNode(XmlNode formattingElement) => 
            formattingElement.ChildNodes.Cast<XmlNode>().Single(childNode => childNode.Name == ColourElementTagName);

        private bool ElementShouldBeMigrated(XmlNode formattingElement)
        {
            var colourElement = ElementNode(formattingElement);
            return _colourMigrationMap.Keys.Contains(colourElement.InnerText);
        }

        private XmlNode CloneFormattingElement(XmlNode formattingElement)
        {
            var newFormattingElement = formattingElement.Clone();
            var newColourNode = ElementNode(newFormattingElement);

            newColourNode.InnerText = _colourMigrationMap[newColourNode.InnerText];

            return newFormattingElement;
        }
    }
}
