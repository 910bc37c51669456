/*
 * Inputs for building a matrix item tree: the item's name, matrix name, rate and identifier, the
 * direct and overhead schedule items, and usage amounts per estimate line.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;

public interface IMatrixItemUsageTreeContext
{
    string MatrixItemName { get; }
    string MatrixName { get; }
    decimal? MatrixItemRate { get; }
    MatrixItemIdentifier GetMatrixItemIdentifier();
    ICostScheduleItemDataModel[] DirectCostScheduleItems { get; }
    ICostScheduleItemDataModel[] OverheadCostScheduleItems { get; }
    /// <summary>
    /// The outer key is a cost estimate line id; the inner map gives a decimal amount for each
    /// matrix item identifier.
    /// </summary>
    Dictionary<Guid, Dictionary<MatrixItemIdentifier, decimal>> MatrixItemUsageByCostEstimateLineId { get; }
}
