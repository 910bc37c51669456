/*
 * Asks for a new quantity on one matrix cost estimate template, naming the template by both id and
 * name.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateQuantityUpdateRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid MatrixCostEstimateTemplateId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string TemplateName { get; set; }

        /// <summary>
        /// The quantity requested for the template.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public decimal NewValue { get; set; }

        /// <summary>
        /// Flags whether the new quantity is to be applied pro rata.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public bool ApplyProrata { get; set; }
    }
}
