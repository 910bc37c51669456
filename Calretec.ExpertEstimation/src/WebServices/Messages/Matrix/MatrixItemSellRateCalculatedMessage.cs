/*
 * Delivers calculated sell rates for matrix items as a dictionary keyed by Guid with
 * MatrixItemSellRatesDto values.
 */
using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixItemSellRateCalculatedMessage : ProjectScopedMessage
    {
        public MatrixItemSellRateCalculatedMessage() : base(Guid.Empty)
        {
        }

        public MatrixItemSellRateCalculatedMessage(Guid projectId, Dictionary<Guid, MatrixItemSellRatesDto> matrixSellRates) : base(projectId)
        {
            // The caller's dictionary is stored as is, not copied, so later changes to it show in
            // the message, and a null argument replaces the empty default with null.
            MatrixSellRates = matrixSellRates;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, MatrixItemSellRatesDto> MatrixSellRates { get; private set; } = new Dictionary<Guid, MatrixItemSellRatesDto>();
    }
}
