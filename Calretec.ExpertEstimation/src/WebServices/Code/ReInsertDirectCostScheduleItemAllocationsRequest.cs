/*
 * Request holding a list of ReInsertDirectScheduleAllocationsDto groups under tag 1. Each group
 * names its own code set and code, so one request can span several pairs.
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
    public class ReInsertDirectCostScheduleItemAllocationsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<ReInsertDirectScheduleAllocationsDto> ReInsertDirectCostScheduleItemAllocations { get; set; } = new List<ReInsertDirectScheduleAllocationsDto>();
    }
}
