/*
 * Holds a metric's calculation sheet: an id and an array of lines, serialized both as a data
 * contract and with protobuf-net.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    [DataContract]
    [ProtoContract]
    public class MetricCalculationSheetDto
    {
        #region Constructors

        /// <summary>
        /// Leaves Id as Guid.Empty and Lines as an empty array.
        /// </summary>
        public MetricCalculationSheetDto() { }

        public MetricCalculationSheetDto(MetricCalculationSheetLineDto[] lines)
        {
            Lines = lines;
        }

        #endregion

        #region Properties

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// OverwriteList makes deserialized lines replace the empty initial array. Passing null to
        /// the constructor leaves Lines null.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public MetricCalculationSheetLineDto[] Lines { get; set; } = Array.Empty<MetricCalculationSheetLineDto>();

        #endregion
    }
}
