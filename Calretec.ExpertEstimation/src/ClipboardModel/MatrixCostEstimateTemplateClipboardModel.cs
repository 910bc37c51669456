/*
 * Clipboard copy of a matrix cost estimate template: a name, a quantity, a cost estimate details
 * record, and the define and attribute names it refers to as plain strings. It also holds its Id
 * and an optional mapped Id through IIdentifiable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class MatrixCostEstimateTemplateClipboardModel : IAmAClipboardModel, IIdentifiable
    {
        /// <summary>
        /// ProtoIgnore and the missing DataMember keep this array out of both protobuf and data
        /// contract output; it defaults to an empty array, not null.
        /// </summary>
        [ProtoIgnore]
        public Guid[] ReferencedResourceIds { get; set; } = Array.Empty<Guid>();

        public MatrixCostEstimateTemplateClipboardModel()
        {
            ReferencedMatrixAttributes = new List<string>();
            ReferencedMatrixDefines = new List<string>();
        }

        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal Quantity { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public CostEstimateDetailsClipboardModel CostEstimate { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public List<string> ReferencedMatrixDefines { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public List<string> ReferencedMatrixAttributes { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public Guid? MappedId { get; set; }
    }
}
