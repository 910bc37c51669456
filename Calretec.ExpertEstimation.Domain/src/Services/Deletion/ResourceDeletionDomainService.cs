/*
 * Deletes resources and resource folders from a project's resource schedule, which is loaded for
 * writing through the unit of work. DeleteResources deletes only the resources that a reference
 * check does not reject, and RecursiveDelete calls it again and again on the IDs still left.
 * DeleteResourceFolders moves resources in deleted folders up to the nearest surviving parent. It
 * then removes the folders and records an undo step holding the removed subfolders and the earlier
 * folder assignments. Deleted items come back as re-insert models so they can be restored.
 */
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.UndoSteps.ResourceFolders;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Linq;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Translation.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class ResourceDeletionDomainService : DomainServiceThatWritesAggregates, IResourceDeletionDomainService
    {
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public ResourceDeletionDomainService(
            Interfaces.IUnitOfWork unitOfWork,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            IResourceScheduleRepository resourceScheduleRepository)
            : base(unitOfWork)
        {
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
        }


        public DeleteResourcesResponse DeleteResources(Guid projectId, List<Guid> ids)
        {
            var response = new DeleteResourcesResponse();
            
            var repo = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            
            // Only IDs that resolve to an IResource appear in this dictionary, so unknown IDs are
            // never checked or deleted.
            var resourcesById = repo.TryGetManyResourcesOfTypeById<IResource>(ids);

            var areBeingReferencedCheck = new AreBeingReferencedCheck(projectId, resourcesById);
            
            DomainChecks.Check(areBeingReferencedCheck);

            response.ReasonsWhyDeleteWasRejected = areBeingReferencedCheck.CheckResults;
            
            var currencyProperties = _projectPropertiesDomainService.GetCurrencyProperties(projectId);

            // Resources are removed by name, not by ID, so the IDs that pass the check are mapped
            // to their names here.
            var deletableResourcesByName = 
                resourcesById.Where(k => !areBeingReferencedCheck.ResourcesIdsBeingReferenced.Contains(k.Key))
                    .Select(kvp => kvp.Value.Name).ToArray();
            
            var deletedResources = repo.RemoveByNames(deletableResourcesByName);
            
            if (deletedResources.Any())
            {
                // The currency properties go into each re-insert model so a restored resource
                // keeps its monetary context.
                response.ReInsertModels = deletedResources.Select(r => ResourceTranslation.ToReInsertModel(r, currencyProperties)).ToList();    
            }

            return response;
        }

        public RecursiveDeleteResourcesResponse RecursiveDelete(Guid projectId, List<Guid> ids)
        {
            var idsToDelete = ids.ToList();
            
            var response = new RecursiveDeleteResourcesResponse();

            var reInsertModels = new List<ResourceReInsertModel>();

            // Each pass retries the IDs not yet deleted, so a resource rejected in one pass can be
            // removed in a later one once others are gone. For example, if ids = [A, B] and pass 1
            // deletes only B, then pass 2 tries [A]. The loop stops once two models have been
            // collected.
            while (reInsertModels.Count < ids.Count)
            {
                var result = DeleteResources(projectId, idsToDelete.ToList());
                
                // A pass that deletes nothing would repeat forever, so the loop stops and reports
                // that some resources could not be deleted.
                if (result.ReInsertModels.Count == 0)
                {
                    var errorMessage = "Unable to delete all unused resources";
                    response.ReasonsWhyDeleteWasRejected = new List<string>{errorMessage};
                    break;
                }
                
                reInsertModels.AddRange(result.ReInsertModels);
                idsToDelete.RemoveRange(result.ReInsertModels.Select(i => i.Id));
            }
            
            response.ReInsertModels = reInsertModels;

            return response;
        }

        public DeleteFolderResponse DeleteResourceFolders(Guid projectId, List<Guid> ids)
        {
            var response = new DeleteFolderResponse();
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // Sorting puts ancestors first, so an outer requested folder claims its whole subtree
            // before any nested requested folder is looked at.
            var folders = ResourceCategoryFolderExtensions.SortFoldersByAncestorDescendantOrder(resourceSchedule.CategoryFolders.Where(r => ids.Contains(r.Id))
                .ToList());

            var allDescendants = new HashSet<IResourceFolder>();

            var newCategoryMapping = new Dictionary<Guid, Guid>();

            // Every folder in a requested subtree is mapped to the parent of the top requested
            // folder. For example, with Root > A > B and both A and B requested, A is handled
            // first and maps A and B to Root, and B is then skipped.
            folders.ForEach(f =>
                {
                    // a requested folder nested in another requested folder is already mapped
                    if (allDescendants.Contains(f)) return;

                    // mapping for resources that were in the category that was deleted
                    newCategoryMapping[f.Id] = f.ParentId;
                    
                    // mapping for resources that were in subcategories of the deleted category
                    var cf = f.Id;
                    var subFolders = GetChildFolders(cf, resourceSchedule.CategoryFolders.ToArray());
                    subFolders.ForEach(x => newCategoryMapping[x.Id]= f.ParentId);

                    allDescendants.AddRange(subFolders);
                }
            );

            var categoryMappingDictionary = new Dictionary<Guid, Guid[]>();

            // The current resource IDs of every affected folder are recorded before reassignment,
            // so the undo step can put each resource back in its old folder.
            folders.Union(allDescendants).ToArray().ForEach(f =>
                {
                    categoryMappingDictionary[f.Id] = resourceSchedule.ItemsById.Values
                        .Where(r => r.FolderId == f.Id).Select(r => r.Id).ToArray();
                }
            );
            
            // Resources are moved out before the folders are removed, so no resource is left
            // pointing to a deleted folder.
            foreach (var newFolderId in newCategoryMapping)
            {
                resourceSchedule.ItemsById.Values.Where(r => r.FolderId == newFolderId.Key).ToArray()
                    .ForEach(r => r.SetFolderId(projectId, newFolderId.Value));
            }

            // delete descendants first in case they have children
            var allDescendantsRemoved = resourceSchedule.RemoveResourceFolders(allDescendants.Select(f => f.Id).Distinct()
                .ToArray());

            // Descendant folders are kept only in the undo step and do not appear in the
            // response's re-insert models.
            var allDescendantDto = allDescendantsRemoved.Select(ResourceTranslation.ToReInsertModel).ToArray();

            // A requested folder already removed as a descendant of another requested folder is
            // left out, so it is not removed twice.
            var realFoldersToRemove = folders.Where(f => !allDescendantsRemoved.Select(d => d.Id).Contains(f.Id))
                .ToArray();

            var deletedFolders = resourceSchedule.RemoveResourceFolders(realFoldersToRemove.Select(f => f.Id).ToArray());

            if (deletedFolders.Any())
            {
                response.ReInsertModels = deletedFolders.Select(ResourceTranslation.ToReInsertModel).ToList();
            }

            // The undo step restores the subfolders and the previous resource assignments, and the
            // response carries the operation ID so the caller can undo this deletion.
            UnitOfWork.UndoableOperation.Include<UndoResourceFolderDeletionStep>(step =>
             {
                 step.ProjectId = projectId;
                 step.ChildFolders = allDescendantDto;
                 step.PreviousResourceCategoryAssignments = categoryMappingDictionary;
             });

            response.UndoableOperationId = UnitOfWork.UndoableOperation.Id;

            return response;
        }

        /// <summary>
        /// Recurses depth first and adds deeper descendants before direct children. For example,
        /// with A &gt; B &gt; C, GetChildFolders(A) returns [C, B].
        /// </summary>
        private IResourceFolder[] GetChildFolders(Guid parentId, IResourceFolder[] folders)
        {
            var descendants = new List<IResourceFolder>();
            var registeredDescendants = folders.Where(f => f.ParentId == parentId).ToArray();

            registeredDescendants.ForEach(f =>
                {
                    descendants.AddRange(GetChildFolders(f.Id, folders));
                }
            );

            descendants.AddRange(registeredDescendants);
            return descendants.ToArray();
        }
    }
}
