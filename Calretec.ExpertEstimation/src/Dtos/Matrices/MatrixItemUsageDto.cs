/*
 * Maps each matrix item identifier to a decimal quantity.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    [ProtoContract]
    [DataContract]
    public sealed class MatrixItemUsageDto
    {
        /// <summary>
        /// This has no initializer, so it is null unless it is assigned or deserialized.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<MatrixItemIdentifier, decimal> Quantities { get; set; }
    }
}
