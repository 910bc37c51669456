/*
 * Holds one named non-working period of a calendar, copied from a NonWorkingDayDto, for clipboard
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public sealed class ProjectPropertiesCalendarNonWorkingDayClipboardModel : IAmAClipboardModel
    {
        public ProjectPropertiesCalendarNonWorkingDayClipboardModel() { }

        /// <summary>
        /// Copies the name and both dates as given; nothing here checks that StartDate falls on or
        /// before FinishDate, and the private setters stop other code changing them afterwards.
        /// </summary>
        public ProjectPropertiesCalendarNonWorkingDayClipboardModel(NonWorkingDayDto nonWorkingDay)
        {
            Name = nonWorkingDay.Name;
            StartDate = nonWorkingDay.StartDate;
            FinishDate = nonWorkingDay.FinishDate;
        }

        [ProtoMember(1)]
        [DataMember]
        public string Name { get; private set; }

        [ProtoMember(2)]
        [DataMember]
        public DateTime StartDate { get; private set; }

        [ProtoMember(3)]
        [DataMember]
        public DateTime FinishDate { get; private set; }
    }
}
