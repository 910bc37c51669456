/*
 * Clipboard copy of one matrix item: a name, two integers named Vertical and Horizontal, a
 * template name string, a string-keyed dictionary of decimal attribute values, a clipboard id and
 * a default cost estimate calculation mode.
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
    public class MatrixItemClipboardModel : IAmAClipboardModel
    {
        /// <summary>
        /// Each construction draws a fresh Guid for ClipboardModelId, so two items built here never
        /// share one, and starts Attributes as an empty dictionary.
        /// </summary>
        public MatrixItemClipboardModel()
        {
            Attributes = new Dictionary<string, decimal>();
            ClipboardModelId = Guid.NewGuid();
        }

        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int Vertical { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public int Horizontal { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string MatrixCostEstimateTemplateName { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public Dictionary<string, decimal> Attributes { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public Guid ClipboardModelId { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public CostEstimateCalculationMode DefaultCostEstimateCalculationMode { get; set; }
    }
}
