/*
 * Names a source project by id and name, both fixed after construction. Json.NET builds instances
 * through the JsonConstructor and uses the plain property names as keys. protobuf-net goes through
 * the surrogate type named on the contract. There is no Equals override, so two instances holding
 * the same values still compare by reference.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectManagement
{
    [Serializable]
    [DataContract]
    [ProtoContract(Surrogate = typeof(ProjectSourceSurrogate))]
    public class ProjectSource : IGetPersisted
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public string ProjectName { get; private set; }

        public ProjectSource()
        {
        }

        [JsonConstructor]
        public ProjectSource(Guid projectId, string projectName)
        {
            ProjectId = projectId;
            ProjectName = projectName;
        }
    }
}
