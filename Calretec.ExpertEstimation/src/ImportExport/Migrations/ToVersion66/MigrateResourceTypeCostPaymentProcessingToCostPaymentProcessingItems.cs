/*
 * Converts each ResourceTypeAccruals dictionary into a CostPaymentProcessingItems list keyed by
 * resource folder id. Migrate first maps top-level folder names to their ids. It then builds the
 * new list for every ResourceTypeAccruals element and adds it to that element's parent through
 * InsertChildNodeInOrder, leaving the old element in place. Each key/value entry becomes one item
 * carrying the matching folder Id, and a final item with Id Guid.Empty is appended. Documents with
 * no root, or with no ResourceTypeAccruals, come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion66;

[Migrator(66)]
public class MigrateResourceTypeCostPaymentProcessingToCostPaymentProcessingItems : IExportModelMigration
{
    public XmlDocument Migrate(XmlDocument source)
    {
        if (source?.DocumentElement == null) return source;
        
        var resourceTypeAccrualNodes = source.GetElementsByTagName("ResourceTypeAccruals");
        // A document without the old dictionaries needs no folder lookup, so the work stops here.
        if (resourceTypeAccrualNodes.Count == 0) return source;

        var resTypeFolderIdsByName = GetResourceTypeFolderIdsByName(source);

        foreach (XmlNode? resourceTypeAccrualsNode in resourceTypeAccrualNodes)
        {
            if (resourceTypeAccrualsNode is null) continue;
            var parentNode = resourceTypeAccrualsNode.ParentNode;
            var costPaymentProcessingItemsNode = CreateNewCostPaymentProcessingItemsNode(source, resourceTypeAccrualsNode, resTypeFolderIdsByName);

            XMLHelper.InsertChildNodeInOrder(parentNode, costPaymentProcessingItemsNode);
        }

        return source;
    }

    private XmlElement CreateNewCostPaymentProcessingItemsNode(
        XmlDocument source,
        XmlNode resourceTypeAccrualsNode,
        Dictionary<string, Guid> resTypeFolderIdsByName)
    {
        var costPaymentProcessingItemsNode = XMLHelper.CreateElement(source, "CostPaymentProcessingItems");
        
        // Each child is a serialized dictionary entry: a:Key holds a resource type name and
        // a:Value holds its settings. The copy of a:Value is named CostPaymentProcessingItem and
        // gains Id and IsInheriting children. For example, key Labour resolves to the Id of the
        // top-level folder named Labour, while a key with no such folder throws
        // KeyNotFoundException.
        foreach (XmlNode? item in resourceTypeAccrualsNode.ChildNodes)
        {
            if (item is null) continue;
            var resTypeNode = XMLHelper.FindNode(item, "a:Key");
            var valueNode = XMLHelper.FindNode(item, "a:Value");
            var copiedValueNode = XMLHelper.CloneNode(source, valueNode, "CostPaymentProcessingItem");
        
       
            var destinationFolderNode = XMLHelper.CreateElementWithValue(source, "Id", resTypeFolderIdsByName[resTypeNode.InnerText].ToString());
            var isInheritingNode = XMLHelper.CreateElementWithValue(source, "IsInheriting", "false");
            XMLHelper.InsertChildNodeInOrder(copiedValueNode, destinationFolderNode);
            XMLHelper.InsertChildNodeInOrder(copiedValueNode, isInheritingNode);
            costPaymentProcessingItemsNode.AppendChild(copiedValueNode);
        }
        
        // Create a global resource type default
        var globalResourceTypeDefaultNode = XMLHelper.CreateElement(source, "CostPaymentProcessingItem");
        XMLHelper.InsertChildNodeInOrder(globalResourceTypeDefaultNode, XMLHelper.CreateElementWithValue(source, "Id", Guid.Empty.ToString()));
        XMLHelper.InsertChildNodeInOrder(globalResourceTypeDefaultNode, globalResourceTypeDefaultNode.AppendChild(XMLHelper.CreateElementWithValue(source, "AccrualType", "Immediate")));
        XMLHelper.InsertChildNodeInOrder(globalResourceTypeDefaultNode, globalResourceTypeDefaultNode.AppendChild(XMLHelper.CreateElementWithValue(source, "IsInheriting", "false")));
        
        costPaymentProcessingItemsNode.AppendChild(globalResourceTypeDefaultNode);
        
        return costPaymentProcessingItemsNode;
    }

    /// <summary>
    /// Collects Name to Id for folders whose ParentId is Guid.Empty, such as those added by the
    /// version 4 migration. Folders lacking any of the three children are skipped, a repeated name
    /// keeps the last Id, and ParentId or Id text that is not a GUID throws FormatException.
    /// </summary>
    private Dictionary<string, Guid> GetResourceTypeFolderIdsByName(XmlDocument source)
    {
        var resourceFolderNodes = source.GetElementsByTagName("ResourceFolder");
        var folderIdsByName = new Dictionary<string, Guid>();
        foreach (XmlNode? resourceFolderNode in resourceFolderNodes)
        {
            if (resourceFolderNode is null) continue;
            var parentIdNode = XMLHelper.FindNode(resourceFolderNode, "ParentId");
            var nameNode = XMLHelper.FindNode(resourceFolderNode, "Name");
            var idNode = XMLHelper.FindNode(resourceFolderNode, "Id");

            if (parentIdNode == null || nameNode == null || idNode == null) continue;
            if (Guid.Empty == new Guid(parentIdNode.InnerText))
            {
                folderIdsByName[nameNode.InnerText] = new Guid(idNode.InnerText);
            }
        }
        return folderIdsByName;
    }
}
