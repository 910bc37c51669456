/*
 * Undoes a resource folder deletion. The deleted folders are first re-created in the writable
 * resource schedule and announced in a single ResourceCategoryFoldersCreated fact. Only then are
 * resources moved back into the folders they belonged to, so every target folder already exists
 * when a resource is pointed at it.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.ResourceFolders;

public class UndoResourceFolderDeletionStep : UndoableOperationStep
{
    private readonly IResourceScheduleRepository _resourceScheduleRepository;

    public UndoResourceFolderDeletionStep(IUnitOfWork unitOfWork, IResourceScheduleRepository resourceScheduleRepository) : base(unitOfWork)
    {
        _resourceScheduleRepository = resourceScheduleRepository;
    }

    public Guid ProjectId { get; set; }
    public ResourceFolderReInsertModel[] ChildFolders { get; set; }
    public Dictionary<Guid, Guid[]> PreviousResourceCategoryAssignments { get; set; }

    public override bool Execute(UndoContext context)
    {
        var resourceSchedule = _resourceScheduleRepository.GetForWrite(ProjectId, UnitOfWork);
        var childFolders = new List<IResourceFolder>();
        // The models are read from last to first, so folders are added, and listed in the fact, in
        // reverse array order. Each folder copies the id, parent id, name and four margin
        // percentages from its model.
        for (var i = ChildFolders.Length - 1; i >= 0; i--)
        {
            var folderModel = ChildFolders[i];
            var updatableResourceFolder = resourceSchedule.AddCategoryFolder(folderModel.Id, folderModel.ParentId,
                folderModel.Name, folderModel.DirectMarginPercentage, folderModel.OverheadMarginPercentage,
                folderModel.DirectEscalationMarginPercentage, folderModel.OverheadEscalationMarginPercentage);
            childFolders.Add(updatableResourceFolder);
        }

        DomainFacts.Raise(new ResourceCategoryFoldersCreated(ProjectId, childFolders.ToArray()));

        // Keys are folder ids and values are the resources that belonged to each folder. A
        // resource id no longer in ItemsById is skipped silently: for example, {F: [R1, R2]} with
        // only R1 present moves just R1 into F.
        PreviousResourceCategoryAssignments.ForEach(assignment =>
        {
            var folderId = assignment.Key;
            foreach (var resourceId in assignment.Value)
            {
                if (resourceSchedule.ItemsById.TryGetValue(resourceId, out var item))
                {
                    item.SetFolderId(ProjectId, folderId);
                }
            }
        });

        return true;
    }
}
