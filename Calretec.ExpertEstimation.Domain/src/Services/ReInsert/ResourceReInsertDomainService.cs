/*
 * Recreates resource folders and resources in a resource schedule from reinsert models. Folders
 * are added one after another through AddCategoryFolder, optionally followed by undoing an earlier
 * operation through the undoable operation manager. A single resource model is routed by its
 * run-time type to one of two paths. The base resource path first checks that any referenced
 * resource template still exists. The group resource path restores the cost estimate and announces
 * its lines as a domain fact.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public class ResourceReInsertDomainService : DomainService, IResourceReInsertDomainService
    {
        /// <summary>
        /// Used only by the folder overload, to undo the operation whose Id the caller supplies.
        /// </summary>
        private readonly IUndoableOperationManager _undoableOperationManager;

        public ResourceReInsertDomainService(
            IUndoableOperationManager undoableOperationManager)
        {
            _undoableOperationManager = undoableOperationManager;
        }

        /// <inheritdoc />
        public IResourceFolder[] FromReInsertModel(ResourceSchedule resourceSchedule,
            IEnumerable<ResourceFolderReInsertModel> models, Guid? undoableOperationId)
        {
            var reInsertedFolders = new List<IResourceFolder>();
            // Folders are added in the order the models arrive, keeping each model's Id and parent
            // Id together with its name and four margin percentages.
            models.ForEach(m => reInsertedFolders.Add(
                resourceSchedule.AddCategoryFolder(
                    m.Id, m.ParentId, m.Name, m.DirectMarginPercentage, m.OverheadMarginPercentage,
                    m.DirectEscalationMarginPercentage, m.OverheadEscalationMarginPercentage)));

            // If this was a move we must first undo the last operation
            if (undoableOperationId.HasValue)
            {
                // Skipped when no operation Id is given; the undo runs only after every folder has
                // been added, and the returned array still holds the folders as they were added.
                _undoableOperationManager.Undo(undoableOperationId.Value);
            }

            return reInsertedFolders.ToArray();
        }

        /// <inheritdoc />
        public IResource FromReInsertModel(Guid projectId, ResourceSchedule resourceSchedule,
            ResourceReInsertModel model)
        {
            // Casting to dynamic moves the overload choice to run time, based on the model's
            // actual type: a BaseResourceReInsertModel goes to the base resource overload and a
            // GroupResourceReInsertModel to the group one.
            return FromReInsertModel(projectId, resourceSchedule, (dynamic)model);
        }

        /// <inheritdoc />
        public IResource FromReInsertModel(Guid projectId, ResourceSchedule resourceSchedule, BaseResourceReInsertModel model)
        {
            // A resource without a template Id skips the check. A resource whose template no
            // longer exists stops the reinsert with an exception naming the resource, thrown
            // before anything is added to the schedule.
            if (model.ResourceTemplateId != null)
            {
                var check = new TemplateIdExistsCheck(projectId, model.ResourceTemplateId.Value);
                DomainChecks.Check(check);

                if (!check.Exists)
                {
                    throw new ExpertEstimationException(
                        "Could not reinsert the resource {0} as the resource template referenced no longer exist."
                            .FormatWith(model.Name));
                }
            }


            // Unit-per-unit entries are copied into new ResourceUnitPerUnit objects, and a null
            // list stays null; currency code and template Id are passed by name after the
            // positional arguments.
            return resourceSchedule.AddBaseResource(
                model.Id,
                model.Name,
                model.ResourceType,
                model.FolderId,
                model.Description,
                model.Code,
                model.Unit,
                model.State,
                model.BaseRate,
                model.SellRate,
                model.RateAdjustment,
                model.TaxImpost,
                model.AppliedFactor,
                model.Supplier,
                model.ResourceUnitsPerUnit?.Select(u => new ResourceUnitPerUnit(u.Id, u.Unit, u.UnitMultiplier, u.Comment)).ToArray(),
                model.AutomaticFormula,
                null,
                null,
                model.ProjectSource,
                model.UserColumnValues,
                model.CarbonProfileAllocations,
                currencyCode: model.CurrencyCode,
                templateId: model.ResourceTemplateId
                );
        }

        /// <inheritdoc />
        public IResource FromReInsertModel(Guid projectId, ResourceSchedule resourceSchedule, GroupResourceReInsertModel model)
        {
            // The cost estimate is rebuilt first because AddGroupResource takes it as an argument
            // and the fact below needs its lines.
            var restoredCostEstimate = Translation.CostEstimates.CostEstimateTranslation.FromReinsertModel(
                model.CostEstimate);

            var newGroupResource = resourceSchedule.AddGroupResource(
                model.Id,
                model.FolderId,
                model.Name,
                model.Code,
                model.Description,
                model.Unit,
                model.State,
                model.BaseQuantity,
                restoredCostEstimate,
                model.AutomaticFormula,
                model.DurationType,
                model.Duration,
                model.ProjectSource,
                model.UserColumnValues);

            // Raised only after the group resource is in the schedule, carrying the project Id and
            // the restored estimate's lines as an array.
            DomainFacts.Raise(new Domain.Facts.CostEstimate.CostEstimateLinesAdded(
                projectId,
                restoredCostEstimate.Lines.ToArray()
                ));

            return newGroupResource;
        }
    }
}
