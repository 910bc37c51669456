/*
 * Renames every OverheadSpreadAllocations element to SpecificSpreadAllocations. Each element's
 * children are moved into a new element, which is placed right after the parent's ResourceName
 * child as found by XMLHelper.FindNode. Old elements are recorded during the scan and detached
 * only after it ends. A null document is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion15
{
    [Migrator(15)]
    public class RenameOverheadSpreadAllocations : IExportModelMigration
    {
        public XmlDocument Migrate(XmlDocument source)
        {
            if (source != null)
            {
                XmlNodeList nodeList = source.GetElementsByTagName("OverheadSpreadAllocations");
                System.Collections.IEnumerator enumerator = nodeList.GetEnumerator();

                // Removal is deferred because nodeList is live; detaching matched elements while
                // enumerating it would shift the list under the enumerator.
                List<KeyValuePair<XmlNode, XmlNode>> parentNodeOldNodePairs = new List<KeyValuePair<XmlNode, XmlNode>>();

                while (enumerator != null && enumerator.MoveNext())
                {
                    XmlNode oldNode = enumerator.Current as XmlNode;
                    if (oldNode == null)
                    {
                        throw new ArgumentNullException("oldNodes");
                    }
                    XmlNode parent = oldNode.ParentNode;
                    if (parent == null)
                    {
                        throw new ArgumentNullException("parent");
                    }
                   
                    XmlElement newNode = XMLHelper.CreateElement(source, "SpecificSpreadAllocations");                   
                    
                    // AppendChild moves FirstChild out of oldNode, so the count drops by one each
                    // pass and the loop ends when oldNode is empty. Child order is kept.
                    while (oldNode.ChildNodes.Count != 0)
                    {                     
                        newNode.AppendChild(oldNode.FirstChild);
                    }
                    XmlNode resourceNameNode = XMLHelper.FindNode(parent, "ResourceName");
                    parentNodeOldNodePairs.Add(new KeyValuePair<XmlNode, XmlNode>(parent, oldNode));
                    parent.InsertAfter(newNode, resourceNameNode);
                }

                // The now-empty old elements are detached here, after enumeration has finished.
                parentNodeOldNodePairs.ForEach(i => i.Key.RemoveChild(i.Value));
            }
            return source;
        }
    }
}
