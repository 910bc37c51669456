/*
 * Holds the spread outcome for one matrix item: its name and an optional sell rate, where null
 * means no rate was supplied. Protobuf serialization goes through a surrogate type.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    [ProtoContract(Surrogate = typeof(MatrixItemSpreadResultSurrogate))]
    public class MatrixItemSpreadResult : IGetPersisted
    {
        /// <summary>
        /// Both properties stay null until they are set.
        /// </summary>
        public MatrixItemSpreadResult()
        {
        }

        public MatrixItemSpreadResult(string matrixItemName, decimal? sellRate = null)
        {
            MatrixItemName = matrixItemName;
            SellRate = sellRate;
        }

        public string MatrixItemName { get; set; }
        public decimal? SellRate { get; set; }
    }
}
