/*
 * One template calendar line: its line number and its values for each classification, where each
 * value entry names its own classification.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class TemplateCalendarLineClipboardModel : IAmAClipboardModel
    {
        public TemplateCalendarLineClipboardModel()
        {
            // An empty array rather than null, so a new line has no classification values yet can
            // still be iterated safely.
            ClassificationValues = new TemplateCalendarLineClassificationClipboardModel[0];
        }

        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public TemplateCalendarLineClassificationClipboardModel[] ClassificationValues { get; set; }
    }
}
