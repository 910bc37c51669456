/*
 * Wraps the calendars used for cash-flow properties so they can go onto the clipboard as one
 * protobuf message.
 */
using System;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public sealed class ProjectPropertiesCashFlowCalendarClipboardModel : IAmAClipboardModel
    {
        public ProjectPropertiesCashFlowCalendarClipboardModel() { }

        /// <summary>
        /// Converts each CalendarDto through the calendar model's DTO constructor and keeps input
        /// order; a null array makes Select throw. The empty default keeps Calendars non-null when
        /// the parameterless constructor is used.
        /// </summary>
        public ProjectPropertiesCashFlowCalendarClipboardModel(CalendarDto[] calendars) =>
            Calendars = calendars.Select(item => new ProjectPropertiesCalendarClipboardModel(item)).ToArray();

        [ProtoMember(1)]
        public ProjectPropertiesCalendarClipboardModel[] Calendars { get; private set; }
            = Array.Empty<ProjectPropertiesCalendarClipboardModel>();
    }
}
