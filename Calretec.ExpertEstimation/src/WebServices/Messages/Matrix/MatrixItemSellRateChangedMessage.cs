using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Message to trigger when the sell rate of one matrix item has changed; a null rate means none is set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixItemSellRateChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor.
        /// </summary>
        private MatrixItemSellRateChangedMessage() : base(Guid.Empty) { }

        public MatrixItemSellRateChangedMessage(Guid projectId, Guid matrixItemId, decimal? sellRate) : base(projectId)
        {
            MatrixItemId = matrixItemId;
            SellRate = sellRate;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid MatrixItemId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? SellRate { get; private set; }
    }
}
