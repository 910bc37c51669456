/*
 * Helpers for the XML migrations. They create elements and attributes in the export schema
 * namespace, find direct children by name, insert a child where its name sorts among its siblings,
 * and copy an element under a new name. The migrations here build nodes with CreateElement or
 * CreateElementWithValue and place them with InsertChildNodeInOrder. Lookups check only direct
 * children, never deeper descendants.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations
{
	public static class XMLHelper
	{
		/// <summary>
		/// Default namespace for elements built here, used when a caller passes no
		/// alternativeNameSpace; CreateAttribute always uses it.
		/// </summary>
		private const string SchemaNamespace = "http://vendor.example/ExpertEstimation";

		public static XmlElement CreateElementWithValue(XmlDocument source, string name, string value = null, string prefix = null, string alternativeNameSpace = null)
		{
			var elem = CreateElement(source, name, prefix, alternativeNameSpace);
			elem.InnerText = value;
			return elem;
		}

		/// <summary>
		/// With a prefix the element gets the qualified name prefix:nodeName, and without one it is
		/// unprefixed; in both cases a null alternativeNameSpace falls back to the schema
		/// namespace.
		/// </summary>
		public static XmlElement CreateElement(XmlDocument source, string nodeName, string prefix = null, string alternativeNameSpace = null)
		{
			if (prefix != null)
			{
				return source.CreateElement(prefix, nodeName, alternativeNameSpace ?? SchemaNamespace);
			}
			return source.CreateElement(nodeName, alternativeNameSpace ?? SchemaNamespace);
		}

		public static XmlAttribute CreateAttribute(XmlDocument source, string prefix, string localName)
		{
			return source.CreateAttribute(prefix, localName, SchemaNamespace);
		}

		/// <summary>
		/// Extension form, so a caller can write list.GetFirstNodeOrNull(); an empty list gives
		/// null.
		/// </summary>
		public static XmlNode GetFirstNodeOrNull(this XmlNodeList xmlNodes)
		{
			if (xmlNodes.Count > 0)
				return xmlNodes[0];
			else
				return null;
		}

		[Obsolete("Avoid using FindNode as it throws an exception when not found instead of returning null, this is terrible for performance when used in a loop. Use FindSingleNode instead.")]
		public static XmlNode FindNode(XmlNode source, string targetName)
		{
			foreach (XmlNode childNode in source.ChildNodes)
			{
				if (childNode != null && childNode.Name == targetName)
				{
					return childNode;
				}
			}
			throw new ExpertEstimationException("could not find node [{0}]".FormatWith(targetName));
		}

		/// <summary>
		/// Matches on Name, which includes any prefix; the first matching direct child wins and
		/// null means there is none.
		/// </summary>
		public static XmlNode FindSingleNode(XmlNode source, string nodeName)
		{
			foreach (XmlNode childNode in source.ChildNodes)
			{
				if (childNode.Name == nodeName)
					return childNode;
			}

			return null;
		}

		/// <summary>
		/// Lazily yields every matching direct child in document order; nothing is scanned until
		/// the result is enumerated.
		/// </summary>
		public static IEnumerable<XmlNode> FindNodes(XmlNode source, string targetName)
		{
			foreach (XmlNode childNode in source.ChildNodes)
			{
				if (childNode != null && childNode.Name == targetName)
				{
					yield return childNode;
				}
			}
		}

		/// <summary>
		/// A null element gives defaultValue, which is an empty string unless the caller passes
		/// another.
		/// </summary>
		public static string GetInnerText(XmlElement element, string defaultValue = "")
		{
			return element?.InnerText ?? defaultValue;
		}

		/// <summary>
		/// Inserts newChildNode before the first child whose name sorts after it by
		/// string.CompareTo, so siblings already in sorted order stay sorted. Example: with
		/// children Description and Name, a new Id goes between them. An equal name does not count
		/// as greater, so the new node goes after existing ones with its name; if no child sorts
		/// after it, it is appended.
		/// </summary>
		public static void InsertChildNodeInOrder(this XmlNode parentNode, XmlNode newChildNode)
		{
			foreach (XmlNode childNode in parentNode.ChildNodes)
			{
				if (childNode != null && childNode.Name.CompareTo(newChildNode.Name) > 0)
				{
					parentNode.InsertBefore(newChildNode, childNode);
					// Returning at once matters, because the insert changes the child list that is
					// being enumerated.
					return;
				}
			}
			// not less than any child node, so add to last 
			parentNode.AppendChild(newChildNode);
		}

		/// <summary>
		/// Copies an element under qualifiedName, which is created in the schema namespace without
		/// a prefix; any node that is not an element gives null.
		/// </summary>
		public static XmlNode CloneNode(XmlDocument source, XmlNode node, string qualifiedName, IDictionary<string, string> childNodeNameMapping = null)
		{
			if (node.NodeType == XmlNodeType.Element)
			{
				// Attributes are moved below, not copied, so the source element is left without
				// them.
				var elemSrc = ((XmlElement)node);
				var elemDest = CreateElement(source, qualifiedName);

				// move attributes
				while (elemSrc.HasAttributes)
					elemDest.SetAttributeNode(elemSrc.RemoveAttributeNode(elemSrc.Attributes[0]));

				foreach (XmlNode child in elemSrc.ChildNodes)
				{
					if (child == null)
						continue;

					// A child whose name is not in childNodeNameMapping is deep-copied unchanged
					// with its descendants. A mapped child is rebuilt by recursion under its new
					// name with the same mapping, so renaming reaches nested levels only through
					// mapped parents. Example: with the mapping {Old: New}, <Old><X/></Old>
					// becomes <New><X/></New>.
					if (childNodeNameMapping == null || !childNodeNameMapping.ContainsKey(child.Name))
					{
						// move child by simple copying
						var n = elemDest.OwnerDocument.ImportNode(child, true);
						elemDest.AppendChild(n);
						continue;
					}

					// move child by mapping using recursion
					var n2 = CloneNode(source, child, childNodeNameMapping[child.Name], childNodeNameMapping);
					elemDest.AppendChild(n2);
				}
				return elemDest;
			}
			return null;
		}
	}
}
