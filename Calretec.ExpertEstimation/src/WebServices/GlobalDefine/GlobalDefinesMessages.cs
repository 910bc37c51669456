/*
 * Request and response contracts for four operations on global defines: saving a define list,
 * pasting entries into a list, renaming one define, and replacing several defines with one. Every
 * class carries both protobuf and data-contract attributes, so the same shape works with either
 * serializer. Protobuf tag numbers fix the wire layout, not the order of declaration, so an
 * existing tag must never be renumbered or reused. Collection members start as empty lists, so a
 * new request can be filled without null checks.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.GlobalDefine
{
    [ProtoContract]
    [DataContract]
    public class SaveGlobalDefinesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public GlobalDefineListDto GlobalDefineList { get; set; }

        /// <summary>
        /// Sent in the same message as the define list. Under protobuf an empty list writes nothing
        /// and reads back as the initialised empty list.
        /// </summary>
        [ProtoMember(2), DataMember]
        public List<UpdateQuantityRequestDto> UpdateQuantityRequests { get; set; } = new();
    }

    [ProtoContract]
    [DataContract]
    public class PasteGlobalDefinesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public Guid GlobalDefineListId { get; set; }

        [ProtoMember(2), DataMember]
        public int GlobalDefineListVersion { get; set; }

        [ProtoMember(3), DataMember]
        public List<GlobalDefinePasteRequestDto> GlobalDefinePasteRequests { get; set; } = new();
    }

    [ProtoContract]
    [DataContract]
    public class RenameGlobalDefineRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1), DataMember]
        public string OldName { get; set; }
        [ProtoMember(2), DataMember]
        public string NewName { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class SubstituteGlobalDefineRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Declared first but tagged 2. The wire order follows the tags 1, 2, 3, wherever the
        /// properties sit in the class.
        /// </summary>
        [ProtoMember(2), DataMember]
        public string SubstituteGlobalDefineName { get; set; }
        [ProtoMember(1), DataMember]
        public List<string> GlobalDefinesToSubstitute { get; set; } = new();
        [ProtoMember(3), DataMember]
        public List<UpdateQuantityRequestDto> UpdateQuantityRequests { get; set; } = new();
    }

    [ProtoContract]
    [DataContract]
    public class PasteGlobalDefinesResponse : ResponseBase
    {
        /// <summary>
        /// The two message lists are overridden here to put tags 1000 and 1001 on this response
        /// type. SubstituteGlobalDefineResponse repeats the same pair.
        /// </summary>
        [ProtoMember(1000), DataMember]
        public override System.Collections.Generic.List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001), DataMember]
        public override System.Collections.Generic.List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class SubstituteGlobalDefineResponse : ResponseBase
    {
        [ProtoMember(1000), DataMember]
        public override System.Collections.Generic.List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001), DataMember]
        public override System.Collections.Generic.List<ResponseMessage> InfoMessages { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class RenameGlobalDefineResponse : IResponse, IRequestResponse
    {
        /// <summary>
        /// Implements the interfaces directly rather than deriving from ResponseBase. It reports a
        /// success flag plus plain string messages.
        /// </summary>
        [ProtoMember(1), DataMember]
        public bool Success { get; set; }

        [ProtoMember(2), DataMember]
        public List<string> Messages { get; set; } = new();
    }
}
