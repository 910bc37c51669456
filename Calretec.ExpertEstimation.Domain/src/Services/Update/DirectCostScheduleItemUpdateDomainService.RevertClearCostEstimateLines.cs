/*
 * Restores previously cleared cost estimate lines for a batch of direct cost schedule items. The
 * request maps each item id to the estimate mode and lines to restore. Items are loaded for
 * writing and the whole batch is rejected if any item is in a read-only state or is quoted. Each
 * linked cost estimate is then emptied, given the requested mode and refilled in line-number
 * order, with facts raised per item. A static helper checks a matrix item identifier against the
 * project's matrices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleItemUpdateDomainService
    {
        public DirectCostScheduleItemRevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(
            Guid projectId,
            RevertDirectCostScheduleClearCostEstimateLinesRequest request)
        {
            var itemIds = request.RestoreEstimatePerItem.Keys.ToHashSet();

            var items = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork).ItemsById
                .TryGetMany(itemIds)
                .ToArray();

            var readOnlyStatusByState = GetReadOnlyStatusByState(projectId);

            // Both checks run over every item before any estimate is touched, so a single
            // read-only or quoted item makes the whole request fail with nothing changed.
            if (items.Any(i => readOnlyStatusByState[i.ItemState]))
            {
                throw new ExpertEstimationException(
                    "Some of the Direct Cost Schedule Cost Estimates are not able to be reverted as they are currently have a read-only Item State.");
            }

            if (items.Any(i => i.IsQuoted))
            {
                throw new ExpertEstimationException(
                    "Some of the Direct Cost Schedule Cost Estimates are not able to be reverted as they are currently included in a Subcontractor Comparison.");
            }

            // Items that share a cost estimate collapse to one id here, so that estimate is
            // fetched once. The loop still clears and refills it once per item, so the last such
            // item's lines are the ones that remain.
            var costEstimatesIdsOfRevertingItems = items
                .Select(i => i.CostEstimateId)
                .ToHashSet();

            var costEstimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimatesIdsOfRevertingItems);

            foreach (var directCostScheduleItem in items)
            {
                var costEstimate = costEstimatesById.GetValueOrDefault(directCostScheduleItem.CostEstimateId);
                // An item whose estimate was not returned is skipped without raising any fact.
                if (costEstimate == null)
                {
                    continue;
                }

                // The item was looked up by this request key, so the entry is expected to be
                // present.
                var itemRevertRestoreEstimate = request.RestoreEstimatePerItem[directCostScheduleItem.Id];

                // All existing lines are removed first, so the restored lines replace the
                // estimate's content rather than merging with it.
                costEstimate.RemoveAllLines(projectId);
                costEstimate.SetMode(itemRevertRestoreEstimate.Mode);

                // Sorting makes insertion follow numbering: lines numbered 3, 1, 2 are inserted as
                // 1, 2, 3. InsertLine runs inside Select, so the ToArray call is what actually
                // performs the inserts before the facts are raised.
                var newLines = itemRevertRestoreEstimate.Lines
                    .OrderBy(l => l.LineNumber)
                    .Select(line =>
                    {
                        var estimateLine = new CostEstimateLine(
                            line.Id,
                            line.LineNumber,
                            line.Name,
                            line.Quantity,
                            line.Production,
                            line.Number,
                            line.ResourceId,
                            line.MatrixItemIdentifier,
                            line.Formula,
                            line.IsExcluded,
                            line.Highlight,
                            line.IsBold,
                            line.IsUnderlined,
                            line.IsItalics,
                            line.Tags);

                        costEstimate.InsertLine(projectId, estimateLine);
                        return estimateLine;
                    }).ToArray();

                // One fact carries all the lines restored for this item, followed by the
                // item-level update.
                DomainFacts.Raise(new CostEstimateLinesAdded(projectId, newLines));
                DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(projectId, directCostScheduleItem));
            }

            // The response has no content; success is shown by no exception being thrown.
            return new DirectCostScheduleItemRevertClearCostEstimateLinesResponse();
        }

        private static bool HasInvalidMatrixItemIdentifier(
            Matrices matrices,
            MatrixItemIdentifier matrixItemIdentifier)
        {
            // A null identifier means the line has no matrix link and counts as valid. Otherwise
            // the identifier is invalid when no item with that matrix name and item name exists.
            return matrixItemIdentifier != null &&
                   !DirectCostScheduleItemCreationDomainService.MatrixItemIdentifierExists(matrices, matrixItemIdentifier.MatrixName, matrixItemIdentifier.MatrixItemName);
        }
    }
}
