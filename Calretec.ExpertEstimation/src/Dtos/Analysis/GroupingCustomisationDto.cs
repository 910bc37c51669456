/*
 * Carries the display settings for one analysis grouping: which customisation applies, an optional
 * user column id and code set id, limits on how many items and category levels are shown, and a
 * primary and secondary colour. It can be serialised by protobuf-net through the numbered members
 * and by the data contract serializer.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Analysis
{
	[ProtoContract]
	[DataContract]
	public class GroupingCustomisationDto
    {
        /// <summary>
        /// Leaves Customisation at the enum's default value. The serializers then fill in the
        /// members.
        /// </summary>
        public GroupingCustomisationDto()
        {
        }

        public GroupingCustomisationDto(CustomisedGroupingEnum customisation)
        {
            Customisation = customisation;
        }

        [ProtoMember(1)]
        [DataMember]
        public CustomisedGroupingEnum Customisation { get; private set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid? UserDefineColumnId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public int? LimitDisplayedItemsCount { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int? LimitDisplayedCategoryLevelsCount { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public SerializableColor PrimaryColour { get; set; }

        [ProtoMember(6)]
        [DataMember]
		public SerializableColor SecondaryColour { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public Guid? CodeSetId { get; set; }
	}
}
