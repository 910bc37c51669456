using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    /// <summary>
    /// Clipboard model representing a resource template.
    /// </summary>
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class ResourceTemplateClipboardModel : IAmAClipboardModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ResourceTemplateClipboardModel()
        {
            // The constructor fills every nested model so a freshly built template never holds a
            // null sheet, calendar or classification list.
            CalculationSheet = new ResourceCalculationSheetClipboardModel();
            TemplateCalendar = new TemplateCalendarClipboardModel();
            ClassificationList = new PenaltyRateClassificationListClipboardModel();
        }
        /// <summary>
        /// The name.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }
        /// <summary>
        /// The description.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Description { get; set; }
        /// <summary>
        /// The calculation sheet.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public ResourceCalculationSheetClipboardModel CalculationSheet { get; set; }
        /// <summary>
        /// The calendar.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public TemplateCalendarClipboardModel TemplateCalendar { get; set; }
        /// <summary>
        /// The classification list.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public PenaltyRateClassificationListClipboardModel ClassificationList { get; set; }
    }
}
