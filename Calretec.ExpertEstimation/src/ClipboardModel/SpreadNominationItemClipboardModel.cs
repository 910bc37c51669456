/*
 * One spread nomination for the clipboard: its nomination type, an optional value and zero-sell
 * text.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class SpreadNominationItemClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public NominationType NominationType { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays distinct from zero.
        /// </summary>
        [ProtoMember(2)]
        public decimal? NominationValue { get; set; }
        [ProtoMember(3)]
        public string ZeroSellText { get; set; }
    }
}
