/*
 * Records which project a copied item came from, as an id and name pair, for example on a copied
 * resource's ProjectSource.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ProjectSourceClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string ProjectName { get; set; }

        public ProjectSourceClipboardModel()
        {
        }

        /// <summary>
        /// Stores both values unchecked, so an empty Guid or a null name is kept as given.
        /// </summary>
        public ProjectSourceClipboardModel(Guid projectId, string projectName)
        {
            ProjectId = projectId;
            ProjectName = projectName;
        }
    }
}
