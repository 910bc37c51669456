using System.Runtime.Serialization;
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.Matrices.Query
{
    /// <summary>
    /// Response object for the GetMatrixItems query.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GetMatrixItemsResponse : ResponseBase
    {
        /// <summary>
        /// Contains the items for the matrix along with it's columns and role relation.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public MatrixWithItemsDto MatrixWithItems { get; set; }

        /// <summary>
        /// List of error messages that occurred during the request. These are messages that
        /// is presented to the user as to why the request failed.
        /// 
        /// May be null if the query returned without errors.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// List of info messages that were produced by the request.
        /// 
        /// May be null if no info messages were produced.
        /// </summary>
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
