/*
 * Carries a calendar's id, name, working-day set and non-working days for DataContract and
 * protobuf-net serialization. It can be built empty, copied from an ICalendar, or filled from
 * explicit values.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [DataContract]
    [Serializable]
    [ProtoContract]
    public class CalendarDto : EntityDto
    {
        /// <summary>
        /// Starts with an empty non-working-day list, while Name stays null and WorkingDays holds
        /// the enum's default value.
        /// </summary>
        public CalendarDto()
        {
            NonWorkingDays = new List<NonWorkingDayDto>();
        }

        public CalendarDto(ICalendar calendar)
        {
            // Id is inherited from EntityDto.
            Id = calendar.Id;
            Name = calendar.Name;
            WorkingDays = calendar.WorkingDays;

            // Wraps each source non-working day in a new NonWorkingDayDto and materializes the
            // list at once, so later additions or removals on the ICalendar's collection are not
            // reflected; a null collection makes the query throw.
            var nonWorkingDaysQuery = from nwd in calendar.NonWorkingDays 
            select new NonWorkingDayDto(nwd);

            NonWorkingDays = nonWorkingDaysQuery.ToList();
        }

        /// <summary>
        /// Stores the passed list reference itself, so caller and DTO share one list, and null is
        /// accepted as is.
        /// </summary>
        public CalendarDto(Guid id, string name, Weekdays workingDays, List<NonWorkingDayDto> nonWorkingDays)
        {
            Id = id;
            Name = name;
            WorkingDays = workingDays;
            NonWorkingDays = nonWorkingDays;
        }

        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Weekdays WorkingDays { get; set; }

        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public List<NonWorkingDayDto> NonWorkingDays { get; set; }
    }
}
