/*
 * Wraps export rows in one list that both data-contract serializers and protobuf-net can write.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Coins
{
    [DataContract]
    [ProtoContract]
    public class CoinsExportModel
    {
        /// <summary>
        /// Field number 1 identifies Rows on the wire and must stay fixed; OverwriteList makes
        /// reading replace the list rather than append to it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<CoinsExportRowModel> Rows { get; set; } = new List<CoinsExportRowModel>();
    }
}
