using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    /// GetTakeOffSetsRequest class
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetsRequest : IRequest
    {
        /// <summary>
        /// GetTakeOffSetsRequest Default Constructor
        /// </summary>
        public GetTakeOffSetsRequest() : base() { }
    }
}
