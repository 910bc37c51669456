using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Project
{
    /// <summary>
    /// Response to saving the project properties. Any message means part of the save was rejected; the other sections are still saved.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateProjectDetailsResponse : IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<string> Messages { get; set; } = new List<string>();
    }
}
