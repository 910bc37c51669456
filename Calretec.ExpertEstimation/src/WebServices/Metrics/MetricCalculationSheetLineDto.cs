/*
 * Describes one line of a metric calculation sheet: its number, description, optional total,
 * formula text and formatting, serializable by data contract, protobuf-net and runtime
 * serialization. The public constructor folds four loose formatting arguments into one
 * ItemFormattingDto. The implicit operator builds a line from a clipboard model, so such a model
 * can be assigned where this dto is expected.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;
using System.Windows.Media;

using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class MetricCalculationSheetLineDto
    {
        #region Constructors

        // For De-Serialization
        private MetricCalculationSheetLineDto() { }

        public MetricCalculationSheetLineDto(Guid id, int lineNumber, string description, decimal? total, string formula, bool isItalics, bool isBold, bool isUnderlined, SerializableColor highlight)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Total = total;
            Formula = formula;
            // This constructor always creates a new Formatting object, unlike the private
            // deserialization constructor.
            Formatting = new ItemFormattingDto
            {
                IsItalics = isItalics,
                IsBold = isBold,
                IsUnderlined = isUnderlined,
                Highlight = highlight
            };
        }

        #endregion

        #region Properties

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? Total { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Formula { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public ItemFormattingDto Formatting { get; set; }

        #endregion

        #region Operators

        /// <summary>
        /// Returns null for a null source. Each conversion takes a fresh Guid, so converting the
        /// same clipboard line twice gives two different ids. Total is set to null whatever the
        /// source holds.
        /// </summary>
        public static implicit operator MetricCalculationSheetLineDto(MetricCalculationSheetLineClipboardModel clipboard)
        {
            if (clipboard == null)
            {
                return null;
            }

            // A missing highlight stays a null Color?. Otherwise ColorExtensions.GetColor turns
            // the stored value into a Color before the cast to SerializableColor.
            Color? highlight = clipboard.Highlight == null ? (Color?)null : ColorExtensions.GetColor(clipboard.Highlight);

            return new MetricCalculationSheetLineDto(
                Guid.NewGuid(),
                clipboard.LineNumber,
                clipboard.Description,
                null,
                clipboard.Formula,
                clipboard.IsItalics,
                clipboard.IsBold,
                clipboard.IsUnderlined,
                (SerializableColor)highlight);
        }

        #endregion
    }
}
