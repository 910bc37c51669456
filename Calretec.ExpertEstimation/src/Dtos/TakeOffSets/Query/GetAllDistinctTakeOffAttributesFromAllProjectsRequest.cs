using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    /// GetAllDistinctTakeOffAttributesFromAllProjectsRequest class
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetAllDistinctTakeOffAttributesFromAllProjectsRequest : IRequest
    {
        /// <summary>
        /// GetAllDistinctTakeOffAttributesFromAllProjectsRequest Default Constructor
        /// </summary>
        public GetAllDistinctTakeOffAttributesFromAllProjectsRequest() : base()
        {
        }
    }
}
