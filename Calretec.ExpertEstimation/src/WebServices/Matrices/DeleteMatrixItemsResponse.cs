/*
 * Response to deleting matrix items that extends DeleteResponse with a list of
 * MatrixItemReInsertModel entries under tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class DeleteMatrixItemsResponse : DeleteResponse
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initialized empty list on read rather than
        /// append to it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<MatrixItemReInsertModel> ReInsertModels { get; set; } = new List<MatrixItemReInsertModel>();
    }
}
