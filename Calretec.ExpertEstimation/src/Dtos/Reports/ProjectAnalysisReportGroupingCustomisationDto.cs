/*
 * Describes how one grouping in the project analysis report is customised: the kind of
 * customisation, optional grouping and code set ids, optional limits on shown items and category
 * levels, and two colours.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ProjectAnalysisReportGroupingCustomisationDto
    {
        public ProjectAnalysisReportGroupingCustomisationDto()
        {
        }

        public ProjectAnalysisReportGroupingCustomisationDto(CustomisedGroupingEnum customisation)
        {
            Customisation = customisation;
        }

        /// <summary>
        /// The setter is private, so after construction only the constructor and serializers set
        /// this value.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public CustomisedGroupingEnum Customisation { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid? GroupingId { get; set; }

        /// <summary>
        /// Nullable, so an unset limit stays distinct from a limit of zero.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public int? LimitDisplayedItemsCount { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public int? LimitDisplayedCategoryLevelsCount { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public SerializableColor PrimaryColour { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public SerializableColor SecondaryColour { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public Guid? CodeSetId { get; set; }
    }
}
