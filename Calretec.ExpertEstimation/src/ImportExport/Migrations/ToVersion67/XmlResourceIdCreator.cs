/*
 * Adds a ResourceId element to elements of a given name, taking the id from a map of resource
 * names to ids. MapResourceNamesToNewResourceIdElements calls it once per element kind.
 * UpdateNodesWithResourceId finds the matching elements and UpdateLineWithResourceId handles one
 * element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion67;

public static class XmlResourceIdCreator
{
    public static void UpdateNodesWithResourceId(string nodeName, XmlDocument exportModelNode, IDictionary<string, Guid> resourceIdLookups)
    {
        // GetElementsByTagName also matches prefixed names with the same local part. The Name
        // check below keeps only unprefixed calvetro matches.
        var nodes = exportModelNode.GetElementsByTagName(nodeName);
        
        var nodeNodes = nodes.GetEnumerator();
                
        while (nodeNodes != null && nodeNodes.MoveNext())
        {
            if (nodeNodes.Current is not XmlNode lineNode || lineNode.Name != nodeName) continue;
                
            UpdateLineWithResourceId(exportModelNode, lineNode, resourceIdLookups);
        }
    }

    /// <summary>
    /// Each element must have a ResourceName child, since its text is read directly. A blank or
    /// unmapped name returns without inserting, and the ResourceId already created is discarded.
    /// Otherwise ResourceId goes just before ResourceName.
    /// </summary>
    public static void UpdateLineWithResourceId(XmlDocument exportModelNode, XmlNode costEstimateLineNode, IDictionary<string, Guid> resourceIdLookups)
    {
        var resourceIdNode = XMLHelper.CreateElement(exportModelNode, "ResourceId");

        var resourceNameNode = costEstimateLineNode["ResourceName"];
        
        var resourceNameValue = resourceNameNode.InnerText;
        
        if (resourceNameValue.IsNullOrWhiteSpace() || !resourceIdLookups.ContainsKey(resourceNameValue)) return;
        
        resourceIdNode.InnerText = resourceIdLookups[resourceNameValue].ToString();
        costEstimateLineNode.InsertBefore(resourceIdNode, resourceNameNode);
    }
}
