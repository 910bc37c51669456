/*
 * Request wrapping one UpdateDirectScheduleAllocationPercentagesDto under tag 1. The property
 * stays null until it is assigned or deserialised.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleItemAllocationPercentagesRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public UpdateDirectScheduleAllocationPercentagesDto AllocationPercentages { get; set; }
    }
}
