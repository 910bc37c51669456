/*
 * Wraps an array of penalty rate classification records for the clipboard; the constructor starts
 * it as an empty array, so a fresh payload holds zero classifications.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [Serializable]
    [DataContract]
    public class PenaltyRateClassificationListClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public PenaltyRateClassificationClipboardModel[] Classifications { get; set; }

        public PenaltyRateClassificationListClipboardModel()
        {
            Classifications = new PenaltyRateClassificationClipboardModel[0];
        }
    }
}
