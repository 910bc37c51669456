/*
 * Response listing folders from linked projects, plus the error and info message lists overridden
 * from ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetFoldersFromLinkedProjectsResponse : ResponseBase
    {
        /// <summary>
        /// Has no OverwriteList, so protobuf-net adds received folders to the empty list made by
        /// the initializer.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<FolderDto> Folders { get; set; } = new List<FolderDto>();

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
