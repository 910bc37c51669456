/*
 * Exports a resource schedule's category folders as flat records and recreates them in a project
 * on import. Each folder refers to its parent by Id, and Guid.Empty marks a top-level folder.
 * Import first walks the parent-child tree from the top level and assigns a new Id to every folder
 * it reaches. It then adds each folder with its new Id and its parent's new Id. Finally it records
 * the old-to-new Id map on the import context, so code that reads the context can translate
 * exported folder Ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ResourceFolderImportExportDomainService : DomainServiceThatWritesAggregates, IResourceFolderImportExportDomainService, IImportAndExport
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public ResourceFolderImportExportDomainService(IUnitOfWork unitOfWork, IResourceScheduleRepository resourceScheduleRepository) : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public ResourceFolderExportModel[] Export(ResourceSchedule projectResourceSchedule)
        {
            // A null schedule or a null folder collection yields an empty array.
            return (projectResourceSchedule?.CategoryFolders ?? new IUpdatableResourceFolder[0])
                .Select(ToExportModel).ToArray();
        }

        private static ResourceFolderExportModel ToExportModel(IUpdatableResourceFolder resourceFolder)
        {
            return new ResourceFolderExportModel
            {
                Id = resourceFolder.Id,
                ParentId = resourceFolder.ParentId,
                Name = resourceFolder.Name,
                DirectCostMarginPercentage = resourceFolder.DirectMarginPercentage,
                OverheadCostMarginPercentage = resourceFolder.OverheadMarginPercentage,
                DirectCostEscalationMarginPercentage = resourceFolder.DirectEscalationMarginPercentage,
                OverheadCostEscalationMarginPercentage = resourceFolder.OverheadEscalationMarginPercentage,
            };
        }

        public void Import(IProjectImportContext importContext)
        {
            if (importContext.ExportModel.ResourceSchedule.ResourceFolders.IsNullOrEmpty()) return;

            var resourceSchedule = _resourceScheduleRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            // Children are grouped under their parent's exported Id so the tree can be walked from
            // the top level down.
            var modelsByParentId = importContext.ExportModel.ResourceSchedule.ResourceFolders.GroupBy(m => m.ParentId).ToDictionary(k => k.Key, v => v.ToArray());
            // All new Ids are generated before any folder is added, so a child listed before its
            // parent still finds its parent's new Id. Example: for A (parent Empty), B (parent A)
            // and C (parent B), the walk maps A, then B, then C, whatever their order in the
            // export.
            var newFolderIdsForExportIds = CreateNewFolderIdLookups(Guid.Empty, modelsByParentId);

            foreach (var model in importContext.ExportModel.ResourceSchedule.ResourceFolders)
            {
                // A folder gets no new Id when its parent chain never reaches Guid.Empty, for
                // example when its parent is missing from the export. That aborts the import with
                // an exception.
                if (!newFolderIdsForExportIds.TryGetValue(model.Id, out var resourceCategoryFolderId))
                {
                    throw new ExpertEstimationException($"A Resource Folder Id has not correctly been generated for {model.Name} with Id:{model.Id}");
                }

                // Top-level folders keep Guid.Empty as their parent. For every other folder, the
                // parent's new Id replaces the exported one.
                var parentFolderId = Guid.Empty;
                if (model.ParentId != Guid.Empty && !newFolderIdsForExportIds.TryGetValue(model.ParentId, out parentFolderId))
                {
                    throw new ExpertEstimationException($"A Parent Resource Folder Id Could not be found for {model.Name} with ParentId:{model.ParentId}");
                }

                // Folders are added in export order, not in tree order.
                resourceSchedule.AddCategoryFolder(resourceCategoryFolderId, parentFolderId, model.Name, model.DirectCostMarginPercentage, model.OverheadCostMarginPercentage, model.DirectCostEscalationMarginPercentage, model.OverheadCostEscalationMarginPercentage);
            }

            // This line is reached only when every folder was added, so an import that throws
            // leaves the context's map unchanged.
            importContext.ResourceCategoryFolderNewIdsByExportId.AddRange(newFolderIdsForExportIds);
        }

        /// <summary>
        /// The walk is depth-first: each child of folderId receives a new Id, then its descendants
        /// are mapped by recursion and merged in. Dictionary.Add throws when two sibling folders
        /// share an exported Id. Folders that cannot be reached from the starting Id are never
        /// visited, so a cycle cut off from the top level cannot cause endless recursion.
        /// </summary>
        private IDictionary<Guid, Guid> CreateNewFolderIdLookups(Guid folderId, Dictionary<Guid, ResourceFolderExportModel[]> modelsByParentId)
        {
            var newIds = new Dictionary<Guid, Guid>();
            if (!modelsByParentId.TryGetValue(folderId, out var childFolders)) return newIds;

            foreach (var childFolder in childFolders)
            {
                var newFolderId = Guid.NewGuid();
                newIds.Add(childFolder.Id, newFolderId);

                newIds.AddRange(CreateNewFolderIdLookups(childFolder.Id, modelsByParentId));
            }

            return newIds;
        }
    }
}
