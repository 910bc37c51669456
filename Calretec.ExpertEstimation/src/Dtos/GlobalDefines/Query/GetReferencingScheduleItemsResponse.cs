/*
 * Returns the schedule items that reference the sent defines, each with its quantity before and
 * after, together with error and info messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines.Query
{
    [ProtoContract]
    [DataContract]
    public class GetReferencingScheduleItemsResponse : ResponseBase
    {
        /// <summary>
        /// Starts as an empty list, so a query that finds no referencing items returns zero entries
        /// instead of null.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public List<ReferencingScheduleItemToUpdateDto> Items { get; set; } = new List<ReferencingScheduleItemToUpdateDto>();

        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
