/*
 * Converts a project calendar to and from a protobuf-serialisable form that carries its id, name,
 * working-day flags and list of non-working days. The two implicit operators are the only bridge
 * between the forms. Each operator maps null to null. Otherwise it copies the scalar fields and
 * converts the non-working days one element at a time into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CalendarSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public Weekdays WorkingDays { get; }
        [ProtoMember(4)]
        public List<NonWorkingDaySurrogate> NonWorkingDays { get; }

        // required for serialisation
        public CalendarSurrogate()
        {
            // Starts with an empty list so that converting back to a Calendar can enumerate
            // NonWorkingDays even when no days were set.
            NonWorkingDays = new List<NonWorkingDaySurrogate>();
        }

        /// <summary>
        /// Stores the list exactly as given. A null list passed here makes the conversion back to
        /// Calendar throw when Select enumerates NonWorkingDays.
        /// </summary>
        public CalendarSurrogate(Guid id, string name, Weekdays workingDays, List<NonWorkingDaySurrogate> nonWorkingDays)
        {
            this.Id = id;
            this.Name = name;
            this.WorkingDays = workingDays;
            this.NonWorkingDays = nonWorkingDays;
        }

        public static implicit operator CalendarSurrogate(Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate.Calendar value)
        {
            if (value != null)
            {
                // Each element is cast to NonWorkingDay first, so that a conversion from that type
                // to NonWorkingDaySurrogate can apply. A calendar with three non-working days
                // gives a surrogate list of three.
                return new CalendarSurrogate(value.Id, value.Name, value.WorkingDays,
                    value.NonWorkingDays.Select(i => (NonWorkingDaySurrogate)(NonWorkingDay)i).ToList());
            }
            else
            {
                return null;
            }
        }

        public static implicit operator Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate.Calendar(CalendarSurrogate value)
        {
            if (value != null)
            {
                return new Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate.Calendar(value.Id, value.Name,
                    value.WorkingDays, value.NonWorkingDays.Select(i => (NonWorkingDay)i).ToList());
            }
            else
            {
                return null;
            }
        }
    }
}
