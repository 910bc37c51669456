/*
 * Carries the inputs for adding many matrix items in one request: the target matrix id, a cost
 * estimate calculation mode, a template choice and template name, and a start, end and increment
 * for each of the vertical and horizontal axes. Each value has a fixed protobuf tag from 1 to 10
 * and is also a DataMember, so both serializers can read it.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Matrices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class AddBulkMatrixItemsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public CostEstimateCalculationMode CostEstimateMode { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public NewMatrixItemTemplateSelection CreateTemplateOption { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string MatrixTemplateName { get; set; }

        /// <summary>
        /// The six range integers default to 0, and nothing in this type checks that an increment
        /// is non-zero or that start and end are in order.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public int VerticalStart { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public int VerticalEnd { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public int VerticalIncrement { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public int HorizontalStart { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public int HorizontalEnd { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public int HorizontalIncrement { get; set; }
    }
}
