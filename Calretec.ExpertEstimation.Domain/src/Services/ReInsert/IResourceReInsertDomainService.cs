/*
 * Declares only reverse mappings from reinsert models into a ResourceSchedule. Folder models come
 * in as a batch with an optional undoable operation id and yield an array, while single resource
 * models of three kinds each yield one IResource.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using System;
    using System.Collections.Generic;
    using Entities.ResourceScheduleAggregate;
    using ExpertEstimation.Interfaces;
    using ExpertEstimation.ReInsert;

    public interface IResourceReInsertDomainService
    {
        IResourceFolder[] FromReInsertModel(ResourceSchedule resourceSchedule, IEnumerable<ResourceFolderReInsertModel> models, Guid? undoableOperationId);
        /// <summary>
        /// These three overloads are chosen at compile time by the static type of the model
        /// argument.
        /// </summary>
        IResource FromReInsertModel(Guid projectId, ResourceSchedule resourceSchedule, ResourceReInsertModel model);
        IResource FromReInsertModel(Guid projectId, ResourceSchedule resourceSchedule, BaseResourceReInsertModel model);
        IResource FromReInsertModel(Guid projectId, ResourceSchedule resourceSchedule, GroupResourceReInsertModel model);
    }
}
