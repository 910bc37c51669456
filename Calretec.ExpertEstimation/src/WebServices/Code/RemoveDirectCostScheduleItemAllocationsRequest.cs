/*
 * Request holding a list of RemoveDirectScheduleAllocationsDto groups under tag 1. Each group
 * names its own code set and code, so one request can cover several pairs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class RemoveDirectCostScheduleItemAllocationsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<RemoveDirectScheduleAllocationsDto> RemoveDirectScheduleAllocations { get; set; } = new List<RemoveDirectScheduleAllocationsDto>();
    }
}
