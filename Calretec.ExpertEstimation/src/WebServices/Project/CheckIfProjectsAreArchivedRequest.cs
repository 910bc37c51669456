using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Project
{
    /// <summary>
    /// Asks which of the given projects are archived.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class CheckIfProjectsAreArchivedRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid[] ProjectIds { get; set; }
    }
}
