/*
 * Fills the resource schedule in three steps. Resources are mapped first. Then five top-level
 * folders, one per resource type, are created to carry the direct and overhead margins. Finally
 * each resource is placed in a folder path built from its type, optional type extension and sort
 * codes. The order in Handle matters, since folder placement walks the mapped resources and looks
 * up the top-level type folders with Single. The margin parser factory is held in a static field
 * that each constructor overwrites, and the static helper GetOverallPercentage reads it from
 * there.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Mappers;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Import.Handlers
{
    public partial class ResourcesHandler : IHandler
    {
        private readonly IResourceMapper _resourceMapper;
        private readonly Func<string, IArrayParser> _arrayParser;
        private static Func<string, IResourceTypeMarginParser> _resourceTypeMarginParserFactory;

        public ResourcesHandler(IResourceMapper resourceMapper, Func<string, IArrayParser> arrayParser, Func<string, IResourceTypeMarginParser> resourceTypeMarginParserFactory)
        {
            _resourceMapper = resourceMapper;
            _arrayParser = arrayParser;
            _resourceTypeMarginParserFactory = resourceTypeMarginParserFactory;
        }

        public int Order => HandlerOrder.Resources;

        public void Handle(IVOProject voproject, ImportResult result)
        {
            CreateResources(voproject, result);
            CreateResourceTypeFolders(result.Project.ResourceSchedule, voproject.ProjectSummary);
            CreateResourceFolders(voproject, result.Project.ResourceSchedule);
        }

        private void CreateResources(IVOProject voproject, ImportResult result)
        {
            // Every source resource gets a fresh Guid keyed by its trimmed name before any
            // mapping, and the same dictionary is handed to every mapper call. Two resources whose
            // trimmed names match make ToDictionary throw ArgumentException.
            result.StubResourceIdByName.AddRange(voproject.Resources.ToDictionary(k => k.ResName.Trim(), v => Guid.NewGuid()));
            // Resources of any type other than "G" are mapped with the trimmed unit-per-unit
            // value; the Select is deferred, so the mapping happens when AddRange enumerates it.
            var unOriginalResources = voproject.Resources
                .Where(r => r.ResType != "G")
                .Select(r =>
                    _resourceMapper.Map(r, voproject.ResourceUnitPerUnit.SafeTrim(), result.StubResourceIdByName,
                        result.Project.ResourceCalculationTemplates));

            // "G" resources come after all others in the list, highest GrpLevel first, and receive
            // null instead of the unit-per-unit value.
            var normalOriginalResources = voproject.Resources
                .Where(r => r.ResType == "G")
                .OrderByDescending(r => r.GrpLevel)
                .Select(r => _resourceMapper.Map(r, null, result.StubResourceIdByName, result.Project.ResourceCalculationTemplates));

            result.Project.ResourceSchedule.Resources.AddRange(unOriginalResources.Concat(normalOriginalResources).WithoutNullElements());
        }

        private void CreateResourceFolders(IVOProject voproject, ResourceScheduleExportModel resourceSchedule)
        {
            // Keyed by trimmed name like the stub ids; the indexer in the loop throws
            // KeyNotFoundException for any mapped resource whose Name is not one of these keys.
            var resourcesByName = voproject.Resources.ToDictionary(resource => resource.ResName.Trim());
            var resourceTypeExtensions = MapResourceTypeExtensions(voproject.ResourceTypeExtensions.RsSubtype);

            foreach (var resource in resourceSchedule.Resources)
            {
                var correspondingResource = resourcesByName[resource.Name];
                string resourceTypeExtension = null;
                // Extensions apply only when enabled. A resource type missing from the extension
                // lookup throws, while an unknown subtype just leaves the extension null.
                if (voproject.ResourceTypeExtensionsEnabled)
                {
                    var extensions = resourceTypeExtensions[resource.ResourceTypeName];
                    if (extensions.ContainsKey(correspondingResource.SubType))
                    {
                        resourceTypeExtension = extensions[correspondingResource.SubType];

                    }
                }
                resource.FolderId = CreateResourceFolder(resourceSchedule, resource.ResourceTypeName.Trim(), resourceTypeExtension, correspondingResource.MajorSortCode.Trim(), correspondingResource.MinorSortCode.Trim());
            }
        }

        /// <summary>
        /// The path runs from the type folder to the extension, then the major code, then the minor
        /// code, with each folder created on demand. A minor code is used only under a major code:
        /// Labour with major "A" and minor "B" lands in Labour/A/B, but with a blank major it lands
        /// in Labour. Single throws unless exactly one top-level folder has the type's name.
        /// </summary>
        private static Guid CreateResourceFolder(ResourceScheduleExportModel resourceSchedule, string resourceType, string resourceTypeExtension, string majorSortCode, string minorSortCode)
        {
            var resourceTypeFolder = resourceSchedule.ResourceFolders.Single(f => f.Name == resourceType && f.ParentId == Guid.Empty);
            if (!string.IsNullOrWhiteSpace(resourceTypeExtension))
            {
                resourceTypeFolder = GetOrCreateSubfolder(resourceSchedule, resourceTypeExtension, resourceTypeFolder);
            }

            if (!string.IsNullOrWhiteSpace(majorSortCode))
            {
                resourceTypeFolder = GetOrCreateSubfolder(resourceSchedule, majorSortCode, resourceTypeFolder);
                if (!string.IsNullOrWhiteSpace(minorSortCode))
                {
                    resourceTypeFolder = GetOrCreateSubfolder(resourceSchedule, minorSortCode, resourceTypeFolder);
                }
            }

            return resourceTypeFolder.Id;
        }

        private static ResourceFolderExportModel GetOrCreateSubfolder(ResourceScheduleExportModel resourceSchedule,
            string name, ResourceFolderExportModel parent)
        {
            // Names match case-insensitively under the current culture within the same parent, so
            // "abc" and "ABC" share one folder, which keeps the first spelling seen.
            var sortCodeFolder = resourceSchedule.ResourceFolders.FirstOrDefault(f => f.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase)
                && f.ParentId == parent.Id);

            if (sortCodeFolder == null)
            {
                sortCodeFolder = CreateFolder(name, parent.Id);
                resourceSchedule.ResourceFolders.Add(sortCodeFolder);
            }

            return sortCodeFolder;
        }

        private static ResourceFolderExportModel CreateFolder(string name, Guid parentId, decimal? directMargin = null, decimal? overheadMargin = null)
        {
            return new ResourceFolderExportModel
            {
                Id = Guid.NewGuid(),
                Name = name,
                ParentId = parentId,
                DirectCostMarginPercentage = directMargin,
                OverheadCostMarginPercentage = overheadMargin
            };
        }

        /// <summary>
        /// Top-level folders have ParentId Guid.Empty, which is how CreateResourceFolder finds
        /// them; each margin string is parsed separately.
        /// </summary>
        private static void CreateResourceTypeFolders(ResourceScheduleExportModel resourceSchedule, IResourceTypeMargins resourceTypeMargins)
        {
            resourceSchedule.ResourceFolders.Add(CreateFolder(ResourceType.Labour.ToString(), Guid.Empty, GetOverallPercentage(resourceTypeMargins.DcLabMar), GetOverallPercentage(resourceTypeMargins.OhLabMar)));
            resourceSchedule.ResourceFolders.Add(CreateFolder(ResourceType.Material.ToString(), Guid.Empty, GetOverallPercentage(resourceTypeMargins.DcMatMar), GetOverallPercentage(resourceTypeMargins.OhMatMar)));
            resourceSchedule.ResourceFolders.Add(CreateFolder(ResourceType.Plant.ToString(), Guid.Empty, GetOverallPercentage(resourceTypeMargins.DcPltMar), GetOverallPercentage(resourceTypeMargins.OhPltMar)));
            resourceSchedule.ResourceFolders.Add(CreateFolder(ResourceType.Subcontract.ToString(), Guid.Empty, GetOverallPercentage(resourceTypeMargins.DcSubMar), GetOverallPercentage(resourceTypeMargins.OhSubMar)));
            // The Other folder gets no direct or overhead margin; both stay null.
            resourceSchedule.ResourceFolders.Add(CreateFolder(ResourceType.Other.ToString(), Guid.Empty));
        }

        private static decimal GetOverallPercentage(string array)
        {
            // Parses the margin string with a parser from the static factory and divides its
            // overall margin by 100.
            return _resourceTypeMarginParserFactory(array).OverallMargin / 100;
        }
    }
}
