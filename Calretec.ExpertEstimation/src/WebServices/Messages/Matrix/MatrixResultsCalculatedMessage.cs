/*
 * Delivers calculated matrix item results for a project as a dictionary keyed by string with
 * MatrixItemCalculationResultsDto values.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixResultsCalculatedMessage : ProjectScopedMessage
    {
        public MatrixResultsCalculatedMessage() : base(Guid.Empty)
        {
        }

        public MatrixResultsCalculatedMessage(Guid projectId, Dictionary<string, MatrixItemCalculationResultsDto> changes) : base(projectId)
        {
            // Stores the caller's dictionary itself, without a copy, so later changes to it show
            // in the message; passing null replaces the empty default with null.
            Changes = changes;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<string, MatrixItemCalculationResultsDto> Changes { get; private set; } = new Dictionary<string, MatrixItemCalculationResultsDto>();
    }
}
