/*
 * Holds a resource's calculation sheet for copying: an id, its list of lines and the managed
 * defines stored with it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ResourceCalculationSheetClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public List<ResourceCalculationSheetLineClipboardModel> Lines { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public List<ManagedDefineClipboardModel> ManagedDefines { get; set; }




        public ResourceCalculationSheetClipboardModel()
        {
            Lines = new List<ResourceCalculationSheetLineClipboardModel>();
            ManagedDefines = new List<ManagedDefineClipboardModel>();
            // Each new instance gets a fresh Guid; protobuf-net runs this constructor before
            // reading, so a payload that carries tag 1 then overwrites it.
            Id = Guid.NewGuid();
        }
    }
}
