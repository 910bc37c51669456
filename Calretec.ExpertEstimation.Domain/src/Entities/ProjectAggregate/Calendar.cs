/*
 * Holds a project calendar: a name, the working weekdays and a list of dated non-working ranges.
 * GetNonWorkingDays flattens the ranges into single dates. The two setters change state only when
 * the value differs, and raise a fact tagged with the caller's project id.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract(Surrogate = typeof(CalendarSurrogate))]
	public class Calendar : Entity, ICalendar
	{
		private readonly List<NonWorkingDay> _nonWorkingDays = new List<NonWorkingDay>();

		public Calendar()
		{
		}

		[JsonConstructor]
		public Calendar(Guid id, string name, Weekdays workingDays,
			IEnumerable<NonWorkingDay> nonWorkingDays)
		{
			Id = id;
			Name = name;
			WorkingDays = workingDays;
			// A null range list is allowed and leaves the calendar with no non-working days.
			if (nonWorkingDays != null)
			{
				_nonWorkingDays.AddRange(nonWorkingDays);
			}
		}

		public Calendar(string name, Weekdays workingDays, IEnumerable<NonWorkingDay> nonWorkingDays) : this(
			Guid.NewGuid(), name, workingDays,
			nonWorkingDays)
		{
		}

		public string Name { get; private set; }
		public Weekdays WorkingDays { get; private set; }

		public IEnumerable<INonWorkingDay> NonWorkingDays => _nonWorkingDays;

		/// <summary>
		/// Walks each range a day at a time, including both ends, so 1 Jan to 3 Jan yields three
		/// dates. Overlapping ranges collapse in the set, a range whose FinishDate is before
		/// StartDate adds nothing, and every date keeps the time part of its StartDate.
		/// </summary>
		public ISet<DateTime> GetNonWorkingDays()
		{
			var dates = new HashSet<DateTime>();
			foreach (var nonWorkingDay in NonWorkingDays)
			{
				for (var date = nonWorkingDay.StartDate; date <= nonWorkingDay.FinishDate; date = date.AddDays(1))
				{
					dates.Add(date);
				}
			}

			return dates;
		}

		public void SetName(Guid projectId, string name)
		{
			// Setting the same value is a no-op and raises no fact; SetWorkingDays follows the
			// same rule.
			if (Name == name)
			{
				return;
			}

			Name = name;

			DomainFacts.Raise(new CalendarNameChanged(projectId, this));
		}

		public void SetWorkingDays(Guid projectId, Weekdays workingDays)
		{
			if (WorkingDays == workingDays)
			{
				return;
			}

			WorkingDays = workingDays;

			DomainFacts.Raise(new CalendarWorkingDaysChanged(projectId, this));
		}
	}
}
