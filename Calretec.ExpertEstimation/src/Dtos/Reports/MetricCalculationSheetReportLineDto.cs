/*
 * Describes one line of a metric calculation sheet: its id, position, description, optional total,
 * formula text, the defines that the formula refers to keyed by string, and display formatting.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Media;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class MetricCalculationSheetReportLineDto
    {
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
        [ProtoMember(6, OverwriteList = true)]
        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; set; }
            = new Dictionary<string, ReferencedDefineDto>();

        /// <summary>
        /// Starts with default formatting, so lines made by the parameterless constructor have
        /// formatting rather than null.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public ItemFormattingDto Formatting { get; set; } = new ItemFormattingDto();

        public MetricCalculationSheetReportLineDto()
        {
        }

        /// <summary>
        /// Builds a fully populated line, folding the four style arguments into a new
        /// ItemFormattingDto that replaces the default one.
        /// </summary>
        public MetricCalculationSheetReportLineDto(Guid id, int lineNumber, string description, decimal? total, string formula, Dictionary<string, ReferencedDefineDto> referencedDefines, bool isBold, bool isItalics, bool isUnderlined, Color? highlight)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Total = total;
            Formula = formula;
            // The caller's dictionary is stored as is, not copied, so a null argument leaves
            // ReferencedDefines null instead of the empty default.
            ReferencedDefines = referencedDefines;

            Formatting = new ItemFormattingDto
            {
                IsBold = isBold,
                IsItalics = isItalics,
                IsUnderlined = isUnderlined,
                Highlight = highlight,
            };
        }
    }
}
