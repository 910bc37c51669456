using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Service response which holds id's of removed take off sets and deletion reports
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RemoveTakeOffSetsResponse : DeleteResponse
    {
        /// <summary>
        /// Constructor for building instance without properties for deserialization.
        /// </summary>
        public RemoveTakeOffSetsResponse()
            : base()
        {
        }

        /// <summary>
        /// Collection of re-insert models.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<TakeOffSetReinsertModel> ReInsertModels { get; set; } = new List<TakeOffSetReinsertModel>();
    }
}
