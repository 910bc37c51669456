using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to bulk update allocation types for multiple cost estimate line direct schedule allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleItemAllocationTypesRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the set of allocation types to update.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public UpdateDirectScheduleAllocationTypesDto AllocationTypes { get; set; }     
    }
}
