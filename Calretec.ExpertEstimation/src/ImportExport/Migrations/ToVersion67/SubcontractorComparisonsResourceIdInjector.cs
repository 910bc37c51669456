/*
 * Adds resource ids to every SubcontractorComparison, using the name-to-id map built by
 * MapResourceNamesToNewResourceIdElements. The QuotedResources name list gets a QuotedResourceIds
 * sibling, and each entry under Items with a known ResourceName gets a ResourceId child. In both
 * cases the new element goes directly before the name-based one, which stays in place. Blank or
 * unknown names contribute nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion67;

public static class SubcontractorComparisonsResourceIdInjector
{
    private const string ArrayNamespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
    
    public static void InjectResourceIds(XmlDocument source, IDictionary<string, Guid> resourceIdLookups)
    {
        var subcontractorComparisons = source.GetElementsByTagName("SubcontractorComparison");
        foreach (XmlNode? subcontractorComparison in subcontractorComparisons)
        {
            CreateResourceIdsElementOnSubcontractComparion(source, subcontractorComparison, resourceIdLookups);
            ReplaceResourceNamesWithIdsOnSubcontractorItems(source, subcontractorComparison, resourceIdLookups);
        }
    }

    /// <summary>
    /// Looks at the direct QuotedResources child only, and does nothing if it is missing. Matched
    /// names become a:guid children in their original order, and the element is inserted even when
    /// none matched. For example, two quoted names where only the second is in the map give a
    /// single a:guid.
    /// </summary>
    private static void CreateResourceIdsElementOnSubcontractComparion(XmlDocument source, XmlNode subcontractComparisonElement, IDictionary<string, Guid> resourceIdLookups)
    {
        var quotedResourceIdsCollection = new List<Guid>();
        var quotedResourcesElement = subcontractComparisonElement["QuotedResources"];
        if (quotedResourcesElement == null) return;
        foreach (XmlNode? quotedResourceElement in quotedResourcesElement)
        {
            if (quotedResourceElement is not null)
            {
                var resourceName = quotedResourceElement.InnerText;
                if (resourceName.IsNotNullOrWhiteSpace() && resourceIdLookups.ContainsKey(resourceName))
                {
                    quotedResourceIdsCollection.Add(resourceIdLookups[resourceName]);
                }
            }
        }

        var quotedResourceIdsElement = XMLHelper.CreateElement(source, "QuotedResourceIds");
        foreach (var resourceId in quotedResourceIdsCollection)
        {
            var resourceIdElement = source.CreateElement("a", "guid", ArrayNamespace);
            resourceIdElement.InnerText = resourceId.ToString();
            quotedResourceIdsElement.AppendChild(resourceIdElement);
        }
        // Declares the a prefix on the new list so its a:guid children serialize with the arrays
        // namespace.
        var namespaceAttribute = source.CreateAttribute("xmlns:a");
        namespaceAttribute.Value = ArrayNamespace;
        quotedResourceIdsElement.Attributes.Prepend(namespaceAttribute);
        subcontractComparisonElement.InsertBefore(quotedResourceIdsElement, quotedResourcesElement);
    }

    /// <summary>
    /// Keeps ResourceName and inserts ResourceId just before it, only for items whose name is in
    /// the map. Items without a ResourceName child are skipped.
    /// </summary>
    private static void ReplaceResourceNamesWithIdsOnSubcontractorItems(XmlDocument source, XmlNode subcontractComparisonElement, IDictionary<string, Guid> resourceIdLookups)
    {
        var itemsElement = subcontractComparisonElement["Items"];
        if (itemsElement == null) return;
        
        foreach (XmlNode? itemElement in itemsElement)
        {
            var resourceNameElement = itemElement?["ResourceName"];
            if (resourceNameElement != null)
            {
                var resourceName = resourceNameElement.InnerText;
                if (!resourceName.IsNullOrWhiteSpace() && resourceIdLookups.ContainsKey(resourceName))
                {
                    var resourceIdElement = XMLHelper.CreateElement(source, "ResourceId");
                    resourceIdElement.InnerText = resourceIdLookups[resourceName].ToString();
                    itemElement!.InsertBefore(resourceIdElement, resourceNameElement);
                }
            }
        }
    }
}
