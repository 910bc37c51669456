/*
 * Carries a matrix calculation result, with its id, matrix name and per-item results, through
 * protobuf serialization and converts it to and from the domain MatrixCalculationResult. Each item
 * passes through the concrete MatrixItemCalculationResult on its way between the surrogate and the
 * domain list, with MatrixItemCalculationResultSurrogate's operators doing the per-item work. Null
 * maps to null at this level.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixCalculationResultSurrogate
    {
        [ProtoMember(1)] public string MatrixName { get; private set; }
        [ProtoMember(2)] public List<MatrixItemCalculationResultSurrogate> Results { get; private set; }
        [ProtoMember(3)] public Guid Id { get; set; }
        public MatrixCalculationResultSurrogate()
        {
            Results = new List<MatrixItemCalculationResultSurrogate>();
        }

        public MatrixCalculationResultSurrogate(Guid id, string matrixName,
            List<MatrixItemCalculationResultSurrogate> results)
        {
            Id = id;
            MatrixName = matrixName;
            Results = results;
        }

        /// <summary>
        /// The cast to the concrete MatrixItemCalculationResult selects that class's conversion to
        /// the surrogate; a result object of any other runtime type throws InvalidCastException
        /// here.
        /// </summary>
        public static implicit operator MatrixCalculationResultSurrogate(MatrixCalculationResult value) => value == null
            ? null
            : new MatrixCalculationResultSurrogate(value.Id, value.MatrixName,
                value.Results.Select(i => (MatrixItemCalculationResultSurrogate)(MatrixItemCalculationResult)i).ToList());

        /// <summary>
        /// Each surrogate item becomes a MatrixItemCalculationResult first and is then widened to
        /// IMatrixItemCalculationResult, the element type of the list the domain constructor is
        /// given.
        /// </summary>
        public static implicit operator MatrixCalculationResult(MatrixCalculationResultSurrogate value) => value == null
            ? null
            : new MatrixCalculationResult(
                value.Id,
                value.MatrixName,
                value.Results.Select(i => (IMatrixItemCalculationResult)(MatrixItemCalculationResult)i).ToList());
    }
}
