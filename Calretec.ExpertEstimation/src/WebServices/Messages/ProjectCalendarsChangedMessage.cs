/*
 * Sends a project's full calendar list after a change, converting each ICalendar into a
 * serializable CalendarDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectCalendarsChangedMessage : ProjectScopedMessage
    {
        public ProjectCalendarsChangedMessage() : base(Guid.Empty) { }

        public ProjectCalendarsChangedMessage(Guid projectId, ICalendar[] calendars) : base(projectId)
        {
            // Builds one CalendarDto per calendar, in array order; a null array throws
            // ArgumentNullException from Select.
            this.Calendars = calendars.Select(c => new CalendarDto(c)).ToList();
        }
        
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initialized empty list instead of appending
        /// to it; the private setter still lets serializers fill it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<CalendarDto> Calendars { get; private set; } = new List<CalendarDto>();
    }
}
