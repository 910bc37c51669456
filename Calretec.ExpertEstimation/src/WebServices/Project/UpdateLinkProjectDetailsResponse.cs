using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Project
{
    /// <summary>
    /// Response to updating the linked projects. Any message (such as a wrong password) means nothing was changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateLinkProjectDetailsResponse : IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<string> Messages { get; set; } = new List<string>();
    }
}
