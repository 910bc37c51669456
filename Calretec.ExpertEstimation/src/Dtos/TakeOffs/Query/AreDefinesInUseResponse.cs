/*
 * Answers the define query with a flag and the define names found in use, plus the error and info
 * lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs.Query
{
    [ProtoContract, DataContract]
    public class AreDefinesInUseResponse : ResponseBase
    {
        [ProtoMember(1), DataMember]
        public bool AreInUse { get; private set; }

        /// <summary>
        /// Stays an empty array, not null, when the private constructor is used; the public
        /// constructor stores whatever array it gets, null included.
        /// </summary>
        [ProtoMember(2), DataMember]
        public string[] DefinesInUse { get; private set; } = Array.Empty<string>();

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        private AreDefinesInUseResponse() { }

        public AreDefinesInUseResponse(bool areInUse, string[] definesInUse)
        {
            AreInUse = areInUse;
            DefinesInUse = definesInUse;
        }
    }
}
