/*
 * Holds the results calculated for one named matrix as a list of per-item results. The
 * two-argument constructor delegates to the JSON constructor with an empty list. The parameterless
 * constructor also starts with an empty list but leaves MatrixName null.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Newtonsoft.Json;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;

/// <summary>
/// Protobuf serializes this class through MatrixCalculationResultSurrogate instead of its own
/// members.
/// </summary>
[ProtoContract(Surrogate = typeof(MatrixCalculationResultSurrogate))]
public class MatrixCalculationResult : Entity, IMatrixCalculationResult, IShard
{
    public MatrixCalculationResult()
    {
        Results = new List<IMatrixItemCalculationResult>();
    }

    [JsonConstructor]
    public MatrixCalculationResult(Guid id, string matrixName, List<IMatrixItemCalculationResult> results) : base(id)
    {
        MatrixName = matrixName;
        // A null list becomes empty, so Results is never null after construction.
        Results = results ?? new List<IMatrixItemCalculationResult>();
    }

    /// <summary>
    /// The matrix id is passed on to base(id), so this entity takes the matrix's id as its own.
    /// </summary>
    public MatrixCalculationResult(Guid matrixId, string matrixName)
        : this(matrixId, matrixName, new List<IMatrixItemCalculationResult>())
    {
    }

    public string MatrixName { get; private set; }

    /// <summary>
    /// The private setter fixes which list is held, but callers can still add or remove items in
    /// it.
    /// </summary>
    public List<IMatrixItemCalculationResult> Results { get; private set; }
}
