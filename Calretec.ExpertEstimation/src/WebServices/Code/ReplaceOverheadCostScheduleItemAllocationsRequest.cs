using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to bulk replace overhead allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReplaceOverheadCostScheduleItemAllocationsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the set of overhead cost allocations to replace.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ReplaceOverheadCostScheduleAllocationsDto ReplaceAllocations { get; set; }
    }
}
