/*
 * Adds id-based counterparts of the name-based lists on every Code element, using the name-to-id
 * map built by MapResourceNamesToNewResourceIdElements. For each Code, ResourceNames gains a
 * ResourceIds sibling and GroupResourceCostEstimateLines gains a
 * GroupResourceCostEstimateLineAllocations sibling, each inserted directly before the element it
 * was built from. Names that are blank or absent from the map are dropped, so the new lists can be
 * shorter than the old ones.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion67;

public static class CodeSetResourceIdInjector
{
    /// <summary>
    /// Namespace of serialized arrays. The new a:guid and a:int items are created in it, and each
    /// new list declares the a prefix for it.
    /// </summary>
    private const string ArrayNamespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";

    public static void InjectResourceIds(XmlDocument source, IDictionary<string, Guid> resourceIdLookups)
    {
        var codeSets = source.GetElementsByTagName("Code");
        foreach (XmlNode? codeSet in codeSets)
        {
            InjectResourceIdArrayOnCodeElement(source, codeSet, resourceIdLookups);
            InjectGroupResourceIdCostEstimateLookupOnCode(source, codeSet, resourceIdLookups);
        }
    }
    
    /// <summary>
    /// Reads ResourceNames as a direct child of the Code, and adds nothing if it is missing.
    /// Otherwise a ResourceIds element is inserted even when no name matched. For example, the
    /// names Labourer, blank and Crane, with only Labourer and Crane in the map, give two a:guid
    /// children in that order.
    /// </summary>
    private static void InjectResourceIdArrayOnCodeElement(XmlDocument source, XmlNode codeElement, IDictionary<string, Guid> resourceIdLookups)
    {
        var resourceIdsCollection = new List<Guid>();
        var resourceNamesElement = codeElement["ResourceNames"];
        if (resourceNamesElement == null) return;
        
        foreach (XmlNode? resourceNameElement in resourceNamesElement)
        {
            if (resourceNameElement is not null)
            {
                var resourceName = resourceNameElement.InnerText;
                if (resourceName.IsNotNullOrWhiteSpace() && resourceIdLookups.ContainsKey(resourceName))
                {
                    resourceIdsCollection.Add(resourceIdLookups[resourceName]);
                }
            }
        }

        var resourceIdsElement = XMLHelper.CreateElement(source, "ResourceIds");
        var namespaceAttribute = source.CreateAttribute("xmlns:a");
        namespaceAttribute.Value = ArrayNamespace;
        resourceIdsElement.Attributes.Prepend(namespaceAttribute);
        foreach (var resourceId in resourceIdsCollection)
        {
            var resourceIdElement = source.CreateElement("a", "guid", ArrayNamespace);
            resourceIdElement.InnerText = resourceId.ToString();
            resourceIdsElement.AppendChild(resourceIdElement);
        }

        codeElement.InsertBefore(resourceIdsElement, resourceNamesElement);
    }

    /// <summary>
    /// Each child of GroupResourceCostEstimateLines is a dictionary entry whose a:Key is a resource
    /// name and whose a:Value lists line numbers. A known key such as Crane with values 3 and 7
    /// becomes one GroupResourceCostEstimateCodeAllocations holding CostEstimateLineNumbers with
    /// a:int 3 and a:int 7, followed by GroupResourceId with Crane's id. Unknown or blank keys add
    /// nothing, yet the collection element is still inserted.
    /// </summary>
    private static void InjectGroupResourceIdCostEstimateLookupOnCode(XmlDocument source, XmlNode codeElement, IDictionary<string, Guid> resourceIdLookups)
    {
        var allocationsElement = codeElement["GroupResourceCostEstimateLines"];
        if (allocationsElement == null) return;
        
        var allocationsCollectionElement = XMLHelper.CreateElement(source, "GroupResourceCostEstimateLineAllocations");
        foreach (XmlNode? elementElement in allocationsElement)
        {
            if (elementElement is not null)
            {
                // ReSharper disable StringLiteralTypo
                var keyElement = XMLHelper.FindNode(elementElement, "a:Key");
                if (!keyElement.InnerText.IsNullOrWhiteSpace() && resourceIdLookups.ContainsKey(keyElement.InnerText))
                {
                    var resourceId = resourceIdLookups[keyElement.InnerText];
                    var codeEstimateLineNumbersElement = XMLHelper.FindNode(elementElement, "a:Value");
                    var allocationElement = XMLHelper.CreateElement(source, "GroupResourceCostEstimateCodeAllocations");
                    var resourceIdElement = XMLHelper.CreateElement(source, "GroupResourceId");
                    resourceIdElement.InnerText = resourceId.ToString();
                    var lineNumbers = XMLHelper.CreateElement(source, "CostEstimateLineNumbers");
                    var namespaceAttribute = source.CreateAttribute("xmlns:a");
                    namespaceAttribute.Value = ArrayNamespace;
                    lineNumbers.Attributes.Prepend(namespaceAttribute);
                    foreach (XmlNode? lineNumbersElement in codeEstimateLineNumbersElement)
                    {
                        if (lineNumbersElement is not null)
                        {
                            var lineNumberElement = source.CreateElement("a", "int", ArrayNamespace);
                            // The line number text is copied as is, without parsing.
                            lineNumberElement.InnerText = lineNumbersElement.InnerText;
                            lineNumbers.AppendChild(lineNumberElement);
                        }
                    }
                    allocationElement.AppendChild(lineNumbers);
                    allocationElement.AppendChild(resourceIdElement);
                    allocationsCollectionElement.AppendChild(allocationElement);
                    // ReSharper restore StringLiteralTypo
                }
            }
        }
        
        codeElement.InsertBefore(allocationsCollectionElement, allocationsElement);
                
    }
}
