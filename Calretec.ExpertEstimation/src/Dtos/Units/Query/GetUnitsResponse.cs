/*
 * Returns the units information along with the message lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Units.Query
{
    [ProtoContract, DataContract]
    public class GetUnitsResponse : ResponseBase
    {
        [ProtoMember(1), DataMember]
        public UnitsInfoDto UnitsInfo { get; set; }

        /// <summary>
        /// Unlike the other responses here, these lists have no initializer and stay null until
        /// assigned.
        /// </summary>
        [ProtoMember(1000),
         DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001),
         DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }
}
