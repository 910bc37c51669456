using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    /// <summary>
    /// Binary form only; this type has no data-contract attributes.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class PostmarginAdjustmentClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public int LineNumber { get; set; }

        [ProtoMember(2)]
        public string Description { get; set; }

        /// <summary>
        /// Decimal keeps the amount calvetro, without floating point rounding.
        /// </summary>
        [ProtoMember(3)]
        public decimal Amount { get; set; }
    }
}
