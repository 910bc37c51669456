/*
 * Bundles a take-off set for the clipboard: its id, description, name and reference name, the
 * take-off itself, and arrays of its defines and attributes.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TakeOffSetClipboardModel : IAmAClipboardModel
    {
        public TakeOffSetClipboardModel()
        {
            // A fresh Guid is assigned to each new instance, and setting Id afterwards overwrites
            // it.
            Id = Guid.NewGuid();

            // Defines and attributes start as empty arrays, but TakeOff is left null, so code that
            // reads TakeOff has to allow for null.
            TakeOffDefines = new TakeOffDefineClipboardModel[0];

            TakeOffAttributes = new TakeOffAttributeClipboardModel[0];
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }
        
        [DataMember]
        [ProtoMember(2)]
        public string Description { get; set; }
        
        [DataMember]
        [ProtoMember(3)]
        public string Name { get; set; }
        
        [DataMember]
        [ProtoMember(4)]
        public string ReferenceName { get; set; }
        
        [DataMember]
        [ProtoMember(5)]
        public TakeOffClipboardModel TakeOff { get; set; }
        
        [DataMember]
        [ProtoMember(6)]
        public TakeOffDefineClipboardModel[] TakeOffDefines { get; set; }
        
        [DataMember]
        [ProtoMember(7)]
        public TakeOffAttributeClipboardModel[] TakeOffAttributes { get; set; }
    }
}
