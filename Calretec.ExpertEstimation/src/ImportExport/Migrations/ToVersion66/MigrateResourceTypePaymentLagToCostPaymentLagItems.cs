/*
 * Converts each ResourceTypeCostDelays dictionary into a CostPaymentLagItems list keyed by
 * resource folder id, following the same path as the cost payment processing migration of the same
 * version. Top-level folder names are mapped to ids first. Every ResourceTypeCostDelays element
 * then gets a new list, added to its parent through InsertChildNodeInOrder, while the old element
 * stays. Each list ends with an item whose Id is Guid.Empty and whose delay is 7. Documents with
 * no root, or with no ResourceTypeCostDelays, are returned as they are.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion66;

[Migrator(66)]
public class MigrateResourceTypePaymentLagToCostPaymentLagItems : IExportModelMigration
{
    public XmlDocument Migrate(XmlDocument source)
    {
        if (source?.DocumentElement == null) return source;
        
        var resourceTypeCostDelayNodes = source.GetElementsByTagName("ResourceTypeCostDelays");
        // Without any old delay dictionaries there is nothing to convert, so the folder lookup is
        // never built.
        if (resourceTypeCostDelayNodes.Count == 0) return source;

        var resTypeFolderIdsByName = GetResourceTypeFolderIdsByName(source);

        foreach (XmlNode? resourceTypeCostDelaysNode in resourceTypeCostDelayNodes)
        {
            if (resourceTypeCostDelaysNode is null) continue;
            var parentNode = resourceTypeCostDelaysNode.ParentNode;
            var costPaymentLagItemsNode = CreateNewCostPaymentLagItemsNode(source, resourceTypeCostDelaysNode, resTypeFolderIdsByName);

            XMLHelper.InsertChildNodeInOrder(parentNode, costPaymentLagItemsNode);
        }

        return source;
    }

    private XmlElement CreateNewCostPaymentLagItemsNode(
        XmlDocument source,
        XmlNode resourceTypeCostDelaysNode,
        Dictionary<string, Guid> resTypeFolderIdsByName)
    {
        var costPaymentLagItemsNode = XMLHelper.CreateElement(source, "CostPaymentLagItems");
        
        // Unlike the processing migration, the copy of a:Value becomes a CostDelay child inside a
        // new CostPaymentLagItem wrapper, beside Id and IsInheriting. For example, an entry with
        // key Subcontract and value 14 gives an item with the Subcontract folder's Id,
        // IsInheriting false and CostDelay 14. An unmatched key throws KeyNotFoundException.
        foreach (XmlNode? item in resourceTypeCostDelaysNode.ChildNodes)
        {
            if (item is null) continue;
            var resTypeNode = XMLHelper.FindNode(item, "a:Key");
            var valueNode = XMLHelper.FindNode(item, "a:Value");
            var costPaymentLagItemNode = XMLHelper.CreateElement(source, "CostPaymentLagItem");
            var copiedValueNode = XMLHelper.CloneNode(source, valueNode, "CostDelay");
        
       
            var destinationFolderNode = XMLHelper.CreateElementWithValue(source, "Id", resTypeFolderIdsByName[resTypeNode.InnerText].ToString());
            var isInheritingNode = XMLHelper.CreateElementWithValue(source, "IsInheriting", "false");
            XMLHelper.InsertChildNodeInOrder(costPaymentLagItemNode, destinationFolderNode);
            XMLHelper.InsertChildNodeInOrder(costPaymentLagItemNode, isInheritingNode);
            XMLHelper.InsertChildNodeInOrder(costPaymentLagItemNode, copiedValueNode);
            costPaymentLagItemsNode.AppendChild(costPaymentLagItemNode);
        }
        
        // Create a global resource type default
        var globalResourceTypeDefaultNode = XMLHelper.CreateElement(source, "CostPaymentLagItem");
        XMLHelper.InsertChildNodeInOrder(globalResourceTypeDefaultNode, XMLHelper.CreateElementWithValue(source, "Id", Guid.Empty.ToString()));
        XMLHelper.InsertChildNodeInOrder(globalResourceTypeDefaultNode, XMLHelper.CreateElementWithValue(source, "CostDelay", "7"));
        XMLHelper.InsertChildNodeInOrder(globalResourceTypeDefaultNode, XMLHelper.CreateElementWithValue(source, "IsInheriting", "false"));
        
        costPaymentLagItemsNode.AppendChild(globalResourceTypeDefaultNode);
        
        return costPaymentLagItemsNode;
    }

    /// <summary>
    /// Maps the names of folders whose ParentId is Guid.Empty to their Ids. Folders missing a child
    /// are skipped, a duplicate name keeps the last Id, and text that is not a GUID throws
    /// FormatException.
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
