/*
 * Groups the item results of one matrix under the matrix's Id and name. The parameterless
 * constructor starts with an empty list of item results. The other constructor stores exactly the
 * sequence it is given.
 */
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    [ProtoContract(Surrogate = typeof(MatrixSpreadResultsSurrogate))]
    public class MatrixSpreadResults : IGetPersisted
    {
        public MatrixSpreadResults()
        {
            ItemResults = new List<MatrixItemSpreadResult>();
        }

        /// <summary>
        /// itemResults is kept as passed, not copied, so a null argument leaves ItemResults null,
        /// and a lazy query is re-enumerated on every read.
        /// </summary>
        public MatrixSpreadResults(Guid matrixId, string matrixName, IEnumerable<MatrixItemSpreadResult> itemResults)
        {
            MatrixId = matrixId;
            MatrixName = matrixName;
            ItemResults = itemResults;
        }

        public Guid MatrixId { get; set; }
        public string MatrixName { get; set; }
        public IEnumerable<MatrixItemSpreadResult> ItemResults { get; set; }
    }
}
