/*
 * Holds template calendar lines as a list for clipboard copy, under both data-contract and
 * protobuf serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TemplateCalendarClipboardModel : IAmAClipboardModel
    {
        public TemplateCalendarClipboardModel()
        {
            // Starts empty, so lines can be added after construction without a null check.
            Lines = new List<TemplateCalendarLineClipboardModel>();
        }

        [DataMember]
        [ProtoMember(1)]
        public List<TemplateCalendarLineClipboardModel> Lines { get; set; }
    }
}
