/*
 * Sends a global define list and asks which schedule items reference it. The list is nullable and
 * starts as null.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines.Query
{
    [ProtoContract]
    [DataContract]
    public class GetReferencingScheduleItemsRequest : IRequest, IRequestResponse
    {
        [DataMember, ProtoMember(1)]
        public GlobalDefineListDto? GlobalDefineList { get; set; }
    }
}
