/*
 * Shared base for services that reinsert items into a cost schedule at a chosen line.
 * ReinsertScheduleItems clamps the target line, shifts existing items at or after it by the number
 * being inserted, and lets a formula transformer rewrite their line references. It then checks
 * each inserted model's resource and matrix-item references against the project's repositories,
 * clearing missing ones with a warning, and has the subclass create each item before syncing its
 * user-defined columns. The formula-restore helpers let a subclass put back original formulas only
 * where they still hold the rewritten text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using ProjectEntity = Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate.Project;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// The type parameters tie one schedule kind to its item, calculation context, reinsert model
    /// and change set; TCostScheduleChanges needs a parameterless constructor because
    /// ReinsertScheduleItems creates it.
    /// </summary>
    public abstract class CostScheduleItemCreationDomainServiceBase<TCostSchedule, TCostScheduleItem, TCalculationContext, TReinsertModel, TCostScheduleChanges> : DomainServiceThatWritesAggregates
        where TCostSchedule : Aggregate
        where TCostScheduleItem : Domain.Interfaces.ICostScheduleItem
        where TCalculationContext : ICalculationContext
        where TReinsertModel : CostScheduleItemReInsertModel
        where TCostScheduleChanges : CostScheduleChangesBase<TCostScheduleItem>, new()
    {
        protected readonly ICostScheduleItemReInsertDomainService CostScheduleItemReInsertDomainService;
        protected readonly IFormulaFactory<TCalculationContext> FormulaFactory;
        protected readonly IMatricesRepository MatricesRepository;
        protected readonly IProjectRepository ProjectRepository;
        protected readonly IResourceScheduleRepository ResourcesRepository;

        protected CostScheduleItemCreationDomainServiceBase(IUnitOfWork unitOfWork, ICostScheduleItemReInsertDomainService costScheduleItemReInsertDomainService, IFormulaFactory<TCalculationContext> formulaFactory, IMatricesRepository matricesRepository, IProjectRepository projectRepository, IResourceScheduleRepository resourceRepository)
            : base(unitOfWork)
        {
            CostScheduleItemReInsertDomainService = costScheduleItemReInsertDomainService;
            FormulaFactory = formulaFactory;
            MatricesRepository = matricesRepository;
            ProjectRepository = projectRepository;
            ResourcesRepository = resourceRepository;
        }

        /// <summary>
        /// Reads the project without write intent and returns its schedule user columns;
        /// SyncUserDefinedColumns calls this once per inserted item.
        /// </summary>
        protected IEnumerable<UserColumn> GetScheduleUserDefinedColumns(Guid projectId)
        {
            ProjectEntity project = ProjectRepository.GetForRead(projectId, false);

            return project.ProjectUserColumns.ScheduleUserColumns;
        }

        protected TCostScheduleChanges ReinsertScheduleItems(Guid projectId, TCostSchedule costSchedule, TCostScheduleItem[] currentCostScheduleItems, TReinsertModel[] costScheduleItemsToInsert, int targetLineNumber, IFormulaTransformer formulaTransformer)
        {
            targetLineNumber = ResolveValidTargetLineNumber(currentCostScheduleItems, targetLineNumber);

            var changes = new TCostScheduleChanges();
            // RenumberedFrom records the clamped target, not the value the caller passed.
            changes.RenumberedFrom = targetLineNumber;

            var numberToInsert = costScheduleItemsToInsert.Count();

            foreach (TCostScheduleItem costScheduleItem in currentCostScheduleItems)
            {
                var lineNumberUpdated = ResolveLineNumber(projectId, costScheduleItem, targetLineNumber, numberToInsert);
                var formulaUpdated = ResolveFormulaReferencesForReinsert(projectId, costScheduleItem, targetLineNumber, numberToInsert, formulaTransformer);

                // An item is listed as updated once, even if both its line number and its formula
                // changed.
                var warningAppended = lineNumberUpdated || formulaUpdated;

                if (warningAppended)
                    changes.Updated.Add(costScheduleItem);
            }

            // Matrix items and resources are read once, before the insert loop, and every model is
            // checked against these snapshots.
            MatrixItemIdentifier[] matrixItems = MatricesRepository.GetForRead(projectId, false)
                .ItemsById.Values.SelectMany((IMatrix matrix) =>
                {
                    return matrix.MatrixItemList.Items.Select(matrixItem => new MatrixItemIdentifier(matrix.Name, matrixItem.MatrixItemName));
                })
                .ToArray();

            Guid[] resources = ResourcesRepository.GetForRead(projectId, false).ItemsById.Values
                .Select(resource => resource.Id)
                .ToArray();


            foreach (TReinsertModel costScheduleItemInsert in costScheduleItemsToInsert)
            {
                // The postfix increment gives the first model the target line itself; numbering
                // happens before the reference checks so that their warnings quote the new line
                // number.
                costScheduleItemInsert.LineNumber = targetLineNumber++;

                ResolveResourceReferences(changes, costScheduleItemInsert, resources);
                ResolveMatrixItemReferences(changes, costScheduleItemInsert, matrixItems);

                TCostScheduleItem newItem = ReinsertCostScheduleItem(projectId, costSchedule, costScheduleItemInsert);
                SyncUserDefinedColumns(projectId, newItem);
                changes.Inserted.Add(newItem);
            }

            return changes;
        }

        protected abstract TCostScheduleItem ReinsertCostScheduleItem(Guid projectId, TCostSchedule costSchedule, TReinsertModel costScheduleItemToInsert);
        protected abstract IFormulaInfo CreateFormula(string formula);

        /// <summary>
        /// Pairs each found item with its original formula, but only where its current formula
        /// still equals the rewritten NewFormula. Models whose LineId is not among the items, or
        /// whose item formula has since changed, are skipped. Two matching models for the same line
        /// would make Dictionary.Add throw.
        /// </summary>
        protected static Dictionary<TCostScheduleItem, string> CalculateFormulasToRestore(IEnumerable<FormulaReinsertModel> formulaReinsertModels, IDictionary<Guid, TCostScheduleItem> scheduleItems)
        {
            var result = new Dictionary<TCostScheduleItem, string>();

            foreach (var formulaReinsertModel in formulaReinsertModels)
            {
                TCostScheduleItem item;
                if (!scheduleItems.TryGetValue(formulaReinsertModel.LineId, out item))
                    continue;

                if (item.Formula != formulaReinsertModel.NewFormula)
                    continue;

                result.Add(item, formulaReinsertModel.OriginalFormula);
            }

            return result;
        }

        /// <summary>
        /// Writes each stored original formula back through the subclass's CreateFormula, skipping
        /// items that already hold it.
        /// </summary>
        protected void RestoreFormulasThatChanged(Guid projectId, Dictionary<TCostScheduleItem, string> formulasToUpdate)
        {
            foreach (var formulaToUpdate in formulasToUpdate)
            {
                var costScheduleItem = formulaToUpdate.Key;
                var restoredFormula = formulaToUpdate.Value;

                if (costScheduleItem.Formula != restoredFormula)
                {
                    IFormulaInfo formula = CreateFormula(restoredFormula);
                    costScheduleItem.SetFormula(projectId, formula);
                }
            }
        }

        /// <summary>
        /// Returns true and replaces the formula only when the transformer changed its text; the
        /// new formula is built by FormulaFactory with false as its second argument.
        /// </summary>
        private bool ResolveFormulaReferencesForReinsert(Guid projectId, TCostScheduleItem costScheduleItem, int targetLineNumber, int numberToInsert, IFormulaTransformer formulaTransformer)
        {
            if (!TryTransformFormulaForReInsert(costScheduleItem.Formula, targetLineNumber, numberToInsert, formulaTransformer, out var transformedFormula))
                return false;

            costScheduleItem.SetFormula(projectId, FormulaFactory.Create(transformedFormula, false));

            return true;
        }

        private static bool ResolveLineNumber(Guid projectId, TCostScheduleItem costScheduleItem, int targetLineNumber, int numberToInsert)
        {
            // Items before the target keep their line; an item exactly on the target moves too,
            // which makes room for the first inserted model.
            if (costScheduleItem.LineNumber < targetLineNumber)
                return false;

            costScheduleItem.SetLineNumber(projectId, costScheduleItem.LineNumber + numberToInsert);
            
            return true;
        }

        private static void ResolveMatrixItemReferences(TCostScheduleChanges changes, CostScheduleItemReInsertModel costScheduleItem, MatrixItemIdentifier[] availableMatrixItems)
        {
            // Only direct-cost reinsert models carry a matrix item reference; other model types
            // pass unchecked.
            var directCostScheduleItem = costScheduleItem as DirectCostScheduleItemReInsertModel;

            if (directCostScheduleItem == null)
                return;

            MatrixItemIdentifier matrixItemIdentifier = directCostScheduleItem.MatrixItemIdentifier;

            if (matrixItemIdentifier == null || availableMatrixItems.Contains(matrixItemIdentifier))
                return;

            // The warning is keyed by the model's Id and quotes its already assigned line number;
            // the reference is then cleared so the item is created without it.
            changes.AddWarning(costScheduleItem.Id, Resources.CostScheduleReinsertMatrixItemDoesNotExistWarning.FormatWith(costScheduleItem.LineNumber));

            directCostScheduleItem.MatrixItemIdentifier = null;
        }

        private static void ResolveResourceReferences(TCostScheduleChanges changes, CostScheduleItemReInsertModel costScheduleItem, Guid[] availableResources)
        {
            Guid? resourceId = costScheduleItem.ResourceId;

            // A null resource id needs no check; an id not among the project's resources is warned
            // about and cleared, as with matrix items.
            if (resourceId == null || availableResources.Contains(resourceId.Value))
                return;

            changes.AddWarning(costScheduleItem.Id, Resources.CostScheduleReinsertResourceDoesNotExistWarning.FormatWith(costScheduleItem.LineNumber));

            costScheduleItem.ResourceId = null;
        }

        private static int ResolveValidTargetLineNumber(TCostScheduleItem[] costScheduleItems, int targetLineNumber)
        {
            int maxLineNumber = costScheduleItems.Any() ? costScheduleItems.Max(costScheduleItem => costScheduleItem.LineNumber) : 0;

            return targetLineNumber > maxLineNumber ? maxLineNumber + 1 : targetLineNumber < 1 ? 1 : targetLineNumber;
        }

        /// <summary>
        /// Brings the new item's column values in line with the project: missing columns are added
        /// with an empty string, and columns the project no longer has are removed.
        /// </summary>
        private void SyncUserDefinedColumns(Guid projectId, TCostScheduleItem costScheduleItem)
        {
            Guid[] availableUserColumnIds = GetScheduleUserDefinedColumns(projectId).Select(userColumn => userColumn.Id).ToArray();
            var costScheduleItemColumns = costScheduleItem.UserColumnValues.Keys;
            Guid[] newUserColumnIds = availableUserColumnIds.Except(costScheduleItemColumns).ToArray();
            // Both differences are materialised with ToArray before the dictionary is changed,
            // since Except over Keys is lazy and editing the dictionary while enumerating it would
            // throw.
            Guid[] removedUserColumnIds = costScheduleItemColumns.Except(availableUserColumnIds).ToArray();

            newUserColumnIds.ForEach(id => costScheduleItem.UserColumnValues[id] = string.Empty);
            removedUserColumnIds.ForEach(id => costScheduleItem.UserColumnValues.Remove(id));
        }

        private static bool TryTransformFormulaForReInsert(string originalFormula, int targetLineNumber, int numberToInsert, IFormulaTransformer formulaTransformer, out string modifiedFormula)
        {
            modifiedFormula = null;

            // A null or whitespace formula yields false with a null out value, so such items are
            // left untouched.
            if (originalFormula.IsNullOrWhiteSpace())
                return false;

            modifiedFormula = formulaTransformer.TransformLineReferencesForInsert(originalFormula, targetLineNumber, numberToInsert);

            // True only when the transformer returned different text; an unchanged formula counts
            // as no update.
            return modifiedFormula != originalFormula;
        }
    }
}
