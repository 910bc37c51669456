/*
 * Wraps an array of take-off sets for clipboard transfer under both serializers.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TakeOffSetsClipboardModel : IAmAClipboardModel
    {
        public TakeOffSetsClipboardModel()
        {
            // An empty array on construction, so a model with no sets still exposes a non-null
            // array.
            TakeOffSets = new TakeOffSetClipboardModel[0];
        }

        [DataMember]
        [ProtoMember(1)]
        public TakeOffSetClipboardModel[] TakeOffSets { get; set; }
    }
}
