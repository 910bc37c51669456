/*
 * Copies each resource type's direct and overhead cost margin percentages onto the top-level
 * resource folder that has the same name. A top-level folder is one whose ParentId text equals
 * Guid.Empty's string form. If no such folder exists, one is created with a new Id and appended to
 * the first ResourceFolders element. The ResourceType elements are left in place. A null document
 * is returned unchanged.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion25
{
    [Migrator(25)]

    public class MigrateResourceTypeMarginsToFolders : IExportModelMigration
    {
        public XmlDocument Migrate(XmlDocument source)
        {
            if (source != null)
            {
                XmlNodeList resourceTypeElements = source.GetElementsByTagName("ResourceType");

                // Only used when a folder must be created. If the document has no ResourceFolders
                // element, this is null and AppendChild below would throw.
                XmlNode parentNode = source.GetElementsByTagName("ResourceFolders").Item(0);

                // The List takes a snapshot before the loop, so folders created below are never
                // matched. Two resource types with the same name would each create their own
                // folder. Every folder needs ParentId and Name children, or the indexer returns
                // null and InnerText throws.
                IEnumerable<XmlNode> resourceFolderElements = 
                    new List<XmlNode>(source.GetElementsByTagName("ResourceFolder").Cast<XmlNode>())
                    .Where(f => f["ParentId"].InnerText == Guid.Empty.ToString());

                foreach (XmlNode resourceType in resourceTypeElements)
                {
                    var typeNameElement = resourceType["Name"].InnerText;
                    // "0.0" is handed to XMLHelper.GetInnerText as the fallback value for a margin
                    // element that may be missing.
                    var directCostMarginPercentage = XMLHelper.GetInnerText(resourceType["DirectCostMarginPercentage"], "0.0");
                    var overheadCostMarginPercentage = XMLHelper.GetInnerText(resourceType["OverheadCostMarginPercentage"], "0.0");

                    //We need a folder corresponding to this type name.
                    var resourceFolderNode = 
                        resourceFolderElements.FirstOrDefault(f => f["Name"].InnerText == typeNameElement);

                    // A new folder starts with Id, ParentId and Name children, in that order,
                    // before the margins are added.
                    if (resourceFolderNode == null)
                    {
                        resourceFolderNode = XMLHelper.CreateElementWithValue(source, "ResourceFolder");
                        var id = XMLHelper.CreateElementWithValue(source, "Id", Guid.NewGuid().ToString());
                        var parentId = XMLHelper.CreateElementWithValue(source, "ParentId", Guid.Empty.ToString());
                        var name = XMLHelper.CreateElementWithValue(source, "Name", typeNameElement);

                        resourceFolderNode.AppendChild(id);
                        resourceFolderNode.AppendChild(parentId);
                        resourceFolderNode.AppendChild(name);

                        parentNode.AppendChild(resourceFolderNode);
                    }

                    // The margins are appended to the end of the folder without checking whether
                    // it already has margin elements.
                    var dcMargin = XMLHelper.CreateElementWithValue(source, "DirectCostMarginPercentage", directCostMarginPercentage);
                    var ocMargin = XMLHelper.CreateElementWithValue(source, "OverheadCostMarginPercentage", overheadCostMarginPercentage);

                    resourceFolderNode.AppendChild(dcMargin);
                    resourceFolderNode.AppendChild(ocMargin);
                }
            }
            return source;
        }
    }
}
