/*
 * Response wrapping the supplier name lists in a SuppliersInfoDto, along with the overridden
 * ResponseBase error and info message lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Suppliers.Query
{
    [DataContract]
    [ProtoContract]
    public class GetSuppliersResponse : ResponseBase
    {
        /// <summary>
        /// This stays null unless assigned, while both message lists start empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public SuppliersInfoDto SuppliersInfo { get; set; }

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
