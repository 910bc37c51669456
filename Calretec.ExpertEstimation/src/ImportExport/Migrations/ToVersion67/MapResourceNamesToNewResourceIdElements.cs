/*
 * Runs the version 67 name-to-id migration: it builds a map from resource name to id out of the
 * resource schedule and passes it to each injector, which adds ResourceId data next to the
 * existing resource names. The four element kinds go through XmlResourceIdCreator, then
 * subcontractor comparisons and code sets are handled by their own injectors. With no root, or an
 * empty map, the document is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion67;

[Migrator(67)]
public class MapResourceNamesToNewResourceIdElements : IExportModelMigration
{
    public XmlDocument Migrate(XmlDocument source)
    {
        if (source?.DocumentElement == null) return source;
        
        var resourceIdLookups = CreateResourceIdLookups(source);
        if (resourceIdLookups.IsNullOrEmpty()) return source;
        
        XmlResourceIdCreator.UpdateNodesWithResourceId("CostEstimateLine", source, resourceIdLookups);
        XmlResourceIdCreator.UpdateNodesWithResourceId("CostScheduleItem", source, resourceIdLookups);
        XmlResourceIdCreator.UpdateNodesWithResourceId("QuotationComparisonResource", source, resourceIdLookups);
        XmlResourceIdCreator.UpdateNodesWithResourceId("QuoteLine", source, resourceIdLookups);
        SubcontractorComparisonsResourceIdInjector.InjectResourceIds(source, resourceIdLookups);
        CodeSetResourceIdInjector.InjectResourceIds(source, resourceIdLookups);
        return source;
    }
    
    /// <summary>
    /// Reads only the direct Resource children of Resources in the first ResourceSchedule. Entries
    /// with a blank name or a non-GUID Id are skipped, and a second resource with the same name
    /// makes Dictionary.Add throw ArgumentException.
    /// </summary>
    static IDictionary<string, Guid> CreateResourceIdLookups(XmlDocument exportModelNode)
    {
        var resourcesElement = XMLHelper.FindNode(exportModelNode.GetElementsByTagName("ResourceSchedule")[0], "Resources");
        var resourceNodes = XMLHelper.FindNodes(resourcesElement, "Resource");

        var resourceIdsByName = new Dictionary<string, Guid>();
        foreach (var resourceNode in resourceNodes)
        {
            var resourceName = XMLHelper.GetInnerText(resourceNode["Name"], "");
            var resourceId = XMLHelper.GetInnerText(resourceNode["Id"], "");

            if (resourceName.IsNotNullOrWhiteSpace() && resourceId.IsNotNullOrWhiteSpace() &&
                Guid.TryParse(resourceId, out var resourceIdGuid))
            {
                resourceIdsByName.Add(resourceName, resourceIdGuid);
            }
        }

        return resourceIdsByName;
    }
}
