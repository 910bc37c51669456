/*
 * Describes one exported row as a contract that both DataContractSerializer and protobuf-net can
 * serialize. Each property has a DataMember attribute and a fixed ProtoMember tag from 1 to 15.
 * Tags must stay unique and unchanged so that protobuf data already written can still be read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ImportExport.Coins
{
    [DataContract]
    [ProtoContract]
    public class CoinsExportRowModel
    {
        [DataMember]
        [ProtoMember(1)]
        public decimal RowIndex { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Dictionary<int, string> LevelCodes { get; set; } = new Dictionary<int, string>();

        [DataMember]
        [ProtoMember(4)]
        public string ItemCode { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Description { get; set; }

        /// <summary>
        /// The nullable decimals let a row leave out its quantity, value or rate; protobuf-net
        /// writes no field when the value is null.
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public decimal? Quantity { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public string ItemUnit { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal? GrossValue { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public string ResourceCode { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public string ResourceCategory { get; set; }

        [DataMember]
        [ProtoMember(11)]
        public string ResourceDescription { get; set; }

        [DataMember]
        [ProtoMember(12)]
        public decimal? ResourceQuantity { get; set; }

        [DataMember]
        [ProtoMember(13)]
        public string ResourceUnit { get; set; }

        [DataMember]
        [ProtoMember(14)]
        public decimal? ResourceRate { get; set; }

        [DataMember]
        [ProtoMember(15)]
        public string WBS { get; set; }
    }
}
