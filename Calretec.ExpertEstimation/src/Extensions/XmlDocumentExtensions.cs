/*
 * Adds XmlDocument helpers that insert a child under the root in name order, convert to an
 * XDocument by reading through an XmlNodeReader, and serialize with two-space indents and CRLF
 * line breaks.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class XmlDocumentExtensions
    {
        public static void InsertOrderedNode(this XmlDocument document, XmlNode nodeToInsert)
        {
            // Walks the root's children from the start while each child's name sorts
            // case-insensitively before the new name, and keeps the last such child. Inserting "b"
            // among "a" and "c" stops at "c", so the node goes after "a". A child with an equal
            // name also stops the walk. The result is sorted only if the existing children already
            // are.
            var precedingNode = document.DocumentElement.ChildNodes
                .OfType<XmlNode>()
                .TakeWhile(child => string.Compare(nodeToInsert.Name, child.Name, StringComparison.OrdinalIgnoreCase) > 0)
                .LastOrDefault();

            if (precedingNode != null)
            {
                document.DocumentElement.InsertAfter(nodeToInsert, precedingNode);
                return;
            }

            // No child sorts before the new node, or the root has no children, so it becomes the
            // first child.
            document.DocumentElement.PrependChild(nodeToInsert);
        }

        public static XDocument ToXDocument(this XmlDocument document)
        {
            return ToXDocument(document, LoadOptions.None);
        }

        public static XDocument ToXDocument(this XmlDocument document, LoadOptions options)
        {
            using (var reader = new XmlNodeReader(document))
            {
                return XDocument.Load(reader, options);
            }
        }

        public static string Beautify(this XmlDocument doc)
        {
            var sb = new StringBuilder();
            // NewLineHandling.Replace also rewrites line breaks inside text content to the CRLF
            // given here.
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace
            };

            using (var writer = XmlWriter.Create(sb, settings))
            {
                doc.Save(writer);
            }

            return sb.ToString();
        }
    }
}
