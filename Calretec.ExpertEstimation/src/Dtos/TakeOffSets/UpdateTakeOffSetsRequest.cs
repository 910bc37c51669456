using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    /// UpdateTakeOffSetsRequest Request
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateTakeOffSetsRequest : IRequest
    {
        /// <summary>
        ///  Requests.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public UpdateTakeOffSetRequest[] Requests { get; set; } = new UpdateTakeOffSetRequest[] { };
    }
}
