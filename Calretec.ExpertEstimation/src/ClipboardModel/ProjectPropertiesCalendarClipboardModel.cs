/*
 * Copies a calendar DTO into a form that can go on the clipboard: its id, name, working-day value
 * and each non-working day, with every day converted into a
 * ProjectPropertiesCalendarNonWorkingDayClipboardModel. WorkingDays and NonWorkingDays have
 * private setters, so outside code sets them only through the DTO constructor or a serializer.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public sealed class ProjectPropertiesCalendarClipboardModel : IAmAClipboardModel, IIdentifiable
    {
        public ProjectPropertiesCalendarClipboardModel() { }

        /// <summary>
        /// Expects a non-null calendar whose NonWorkingDays is also non-null; otherwise the member
        /// access or the LINQ Select throws. ToArray builds the copies at once, so later changes to
        /// the DTO's list do not reach this model.
        /// </summary>
        public ProjectPropertiesCalendarClipboardModel(CalendarDto calendar)
        {
            Id = calendar.Id;
            Name = calendar.Name;
            WorkingDays = calendar.WorkingDays;
            NonWorkingDays = calendar.NonWorkingDays
                .Select(nwd => new ProjectPropertiesCalendarNonWorkingDayClipboardModel(nwd))
                .ToArray();
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Weekdays WorkingDays { get; private set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the empty default array with the payload's days
        /// instead of appending to it.
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        [DataMember]
        public ProjectPropertiesCalendarNonWorkingDayClipboardModel[] NonWorkingDays { get; private set; }
            = Array.Empty<ProjectPropertiesCalendarNonWorkingDayClipboardModel>();
    }
}
