/*
 * Clipboard copy of one matrix: its name, description, unit and default quantity, plus lists of
 * attributes, defines, cost estimate templates and items, each list element being its own
 * clipboard record. The constructor creates all four lists empty, so a new matrix can be filled in
 * directly without null checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class MatrixClipboardModel : IAmAClipboardModel
    {
        public MatrixClipboardModel()
        {
            Attributes = new List<MatrixAttributeClipboardModel>();
            Defines = new List<MatrixDefineClipboardModel>();
            CostEstimateTemplates = new List<MatrixCostEstimateTemplateClipboardModel>();
            Items = new List<MatrixItemClipboardModel>();
        }
        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Unit { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public decimal DefaultQuantity { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public List<MatrixAttributeClipboardModel> Attributes { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public List<MatrixDefineClipboardModel> Defines { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public List<MatrixCostEstimateTemplateClipboardModel> CostEstimateTemplates { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public List<MatrixItemClipboardModel> Items { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Nullable, so a matrix can carry no mapped id, whereas Id defaults to Guid.Empty if it is
        /// never set.
        /// </summary>
        [ProtoMember(10)]
        [DataMember]
        public Guid? MappedId { get; set; }
    }
}
