/*
 * Rewrites every Highlight element into a form with an a:IsNull flag and a:-prefixed colour
 * channel children in a formatting namespace. This runs only when the document's Version is below
 * 76 or missing. RequiresMigration decides whether to run, and GetHighlightNodes takes a fixed
 * copy of the targets. MigrateHighlightNode then swaps each one for the element TranslateNode
 * builds from ExtractColourNodes, TranslateColour and NullNode.
 */
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion77
{
    [Migrator(77)]
    public class MigrateColourToSerializableColour : IExportModelMigration
    {
        public XmlDocument Migrate(XmlDocument source)
        {
            if (RequiresMigration(source))
            {
                MigrateProject(source);
            }

            return source;
        }

        private static bool RequiresMigration(XmlDocument source)
        {
            string? version = source.GetElementsByTagName("Version")[0]?.InnerText;
            
            // Only the first Version element is read, and a missing one counts as old. Example:
            // "75" migrates while "76" or "77" do not; text that Convert.ToInt32 cannot parse
            // throws FormatException.
            return version == null || Convert.ToInt32(version) < 76;
        }

        private static void MigrateProject(XmlDocument source)
        {
            XmlNode[] highlightNodes = GetHighlightNodes(source);
            if (highlightNodes.IsNullOrEmpty())
            {
                return;
            }

            foreach (XmlNode node in highlightNodes)
            {
                MigrateHighlightNode(node);
            }
        }

        private static XmlNode[] GetHighlightNodes(XmlDocument document)
        {
            // Copying to an array fixes the set before replacement starts. The list from
            // GetElementsByTagName follows document changes, so the newly inserted Highlight
            // elements would otherwise be visited too.
            return document.GetElementsByTagName("Highlight")
                .Cast<XmlNode>()
                .ToArray();
        }

        private static void MigrateHighlightNode(object highlight)
        {
            XmlNode? node = highlight as XmlNode;
            XmlNode? parent = node?.ParentNode;
            XmlDocument? document = parent?.OwnerDocument;

            if (node == null || parent == null || document == null)
            {
                return;
            }

            // The replacement is built before the old node is removed, because TranslateNode reads
            // the old node's namespace and children.
            XmlNode translatedNode = TranslateNode(document, node);
            parent.RemoveChild(node);
            XMLHelper.InsertChildNodeInOrder(parent, translatedNode);
        }

        private static XmlNode TranslateNode(XmlDocument document, XmlNode original)
        {
            var highlightElement = document.CreateElement("Highlight", original.NamespaceURI);
            // xmlns:a is declared on each new Highlight so that its a: children resolve to the
            // formatting namespace.
            highlightElement.SetAttribute("xmlns:a", FragmentNamespace);

            XmlNode[] colourNodes = ExtractColourNodes(original);
            
            // IsNull is true only when no colour child was found. For example, an old node with
            // a:R, a:G and a:B gets false, followed by those three children rebuilt in the new
            // namespace.
            XMLHelper.InsertChildNodeInOrder(highlightElement, NullNode(document, colourNodes.IsNullOrEmpty()));
            
            foreach (XmlNode colour in colourNodes)
            {
                XMLHelper.InsertChildNodeInOrder(highlightElement, TranslateColour(document, colour));
            }
            
            return highlightElement;
        }
        
        private static XmlNode TranslateColour(XmlDocument document, XmlNode colour)
        {
            // Drops the a: prefix from the old name and recreates the element under prefix a in
            // the formatting namespace; the text value is copied unchanged.
            XmlElement translated = document.CreateElement("a", colour.Name.Replace("a:", ""), FragmentNamespace);
            translated.InnerText = colour.InnerText;

            return translated;
        }

        private static XmlNode[] ExtractColourNodes(XmlNode node)
        {
            return node.ChildNodes.Cast<XmlNode>()
                .Where(child => Regex.IsMatch(child.Name, "a:[ARGB]")).ToArray();
        }

        private static XmlNode NullNode(XmlDocument document, bool state)
        {
            var isNull = document.CreateElement("a", "IsNull", FragmentNamespace);
            isNull.InnerText = state ? "true" : "false";
            
            return isNull;
        }

        private const string FragmentNamespace = "http://schemas.datacontract.org/2004/07/Calretec.ExpertEstimation.Dtos.Formatting";
    }
}
