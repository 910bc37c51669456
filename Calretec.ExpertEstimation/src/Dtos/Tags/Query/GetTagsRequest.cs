using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Tags.Query
{
    /// <summary>
    /// Get Tags
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTagsRequest : IRequest
    {
        /// <summary>
        /// Default GetTagsRequest Constructor
        /// </summary>
        public GetTagsRequest()
        {
        }
    }
}
