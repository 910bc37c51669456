/*
 * Adds one top-level resource folder per resource type and files every resource under its type's
 * folder. Migrate builds a ResourceFolders element from _categoryMaps and places it before
 * ResourceTypes in the first ResourceSchedule. It then gives each Resource element a FolderId,
 * looked up in the same map by the resource's ResourceTypeName text. Using the one map for both
 * steps is what makes each FolderId match a folder Id. A null document is returned as is.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion4;

[Migrator(4)]
public class ToVersion4Migrator : IExportModelMigration
{
    #region Fields

    private const string _namespace = @"http://calretec.com.au/ExpertEstimation";
    /// <summary>
    /// Fresh ids are generated for every instance, so separate runs give different ids, but within
    /// one run the folders and the FolderId values share them.
    /// </summary>
    private readonly Dictionary<string, Guid> _categoryMaps = new Dictionary<string, Guid>
        {
            {"Group", Guid.NewGuid()},
            {"Labour", Guid.NewGuid()},
            {"Material", Guid.NewGuid()},
            {"Plant", Guid.NewGuid()},
            {"Subcontract", Guid.NewGuid()},
            {"Other", Guid.NewGuid()},
        };
    #endregion

    #region IExportModelMigration Members

    public XmlDocument Migrate(XmlDocument source)
    {
        if (null == source) return source;

        var schedule = source.GetElementsByTagName("ResourceSchedule")[0];
        var categoriesNode = this.CreateResourceFoldersAndCategories(source);

        var resourceTypesNode = FindNode(schedule, "ResourceTypes");

        schedule.InsertBefore(categoriesNode, resourceTypesNode);

        // Elements are matched by exact name, so ResourceFolder and similar elements are not
        // included, and the FolderId children inserted in the loop do not extend this live list.
        var resourceNodes = source.GetElementsByTagName("Resource");
        for (int i = 0; i < resourceNodes.Count; i++)
        {
            ProcessResources(source, resourceNodes[i]);
        }

        return source;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Uses the first ResourceTypeName child. Without one, FolderId holds Guid.Empty, and a type
    /// name missing from _categoryMaps throws KeyNotFoundException. FolderId goes directly before
    /// the resource's Id child.
    /// </summary>
    private void ProcessResources(XmlDocument source, XmlNode xmlNode)
    {
        var resources = xmlNode.ChildNodes.GetEnumerator();
        var guid = Guid.Empty;

        while (resources != null && resources.MoveNext())
        {
            var singleNode = resources.Current as XmlNode;
            if (singleNode != null && singleNode.Name == "ResourceTypeName")
            {
                guid = _categoryMaps[singleNode.InnerText];
                break;
            }
        }

        var folderIdNode = XMLHelper.CreateElementWithValue(source, "FolderId", guid.ToString());
        var resourceTypeNode = FindNode(xmlNode, "Id");

        xmlNode.InsertBefore(folderIdNode, resourceTypeNode);
    }

    /// <summary>
    /// Looks at direct children only, comparing the full Name, and throws ExpertEstimationException
    /// when none matches.
    /// </summary>
    private XmlNode FindNode(XmlNode source, string targetName)
    {
        var resources = source.ChildNodes.GetEnumerator();

        while (resources != null && resources.MoveNext())
        {
            var singleNode = resources.Current as XmlNode;

            if (singleNode != null && singleNode.Name == targetName)
            {
                return singleNode;
            }
        }

        throw new ExpertEstimationException("could not find node [{0}]".FormatWith(targetName));
    }

    private XmlElement CreateResourceFoldersAndCategories(XmlDocument source)
    {
        var foldersNode = source.CreateElement("ResourceFolders", _namespace);

        _categoryMaps.ForEach(c =>
            foldersNode.AppendChild(this.CreateBaseTypeCategory(source, c)));

        return foldersNode;
    }

    /// <summary>
    /// A ParentId of Guid.Empty makes each folder top-level, which is the condition the version 66
    /// migrators use when they map folder names to ids.
    /// </summary>
    private XmlElement CreateBaseTypeCategory(XmlDocument source, KeyValuePair<string, Guid> type)
    {
        var categoryNode = source.CreateElement("ResourceFolder", _namespace);
        categoryNode.AppendChild(XMLHelper.CreateElementWithValue(source, "Id", type.Value.ToString()));
        categoryNode.AppendChild(XMLHelper.CreateElementWithValue(source, "Name", type.Key));
        categoryNode.AppendChild(XMLHelper.CreateElementWithValue(source, "ParentId", Guid.Empty.ToString()));

        return categoryNode;
    }

    #endregion
}
