/*
 * Owns the calendars used for cash flow and replaces them as a whole through SetCalendars.
 * SetCalendars refuses to leave the set empty and reports both the old and the new calendars in
 * one fact.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract(Surrogate = typeof(CashFlowSettingsSurrogate))]
	public class CashFlowSettings
		: Entity
	{
		private readonly List<Calendar> _calendars = new List<Calendar>();

		public CashFlowSettings()
		{
		}

		[JsonConstructor]
		public CashFlowSettings(IEnumerable<Calendar> calendars)
		{
			if (calendars != null)
			{
				_calendars.AddRange(calendars);
			}
		}

        public IEnumerable<ICalendar> Calendars => _calendars;

		public void SetCalendars(Guid projectId, IEnumerable<Calendar> calendars)
		{
			// Throws when calendars is null or when None() reports it has no items, so the current
			// calendars stay unchanged.
			if (calendars == null || calendars.None())
			{
				throw new ExpertEstimationException("There must be at least one cash flow calendar");
			}

			// The old calendars are copied before Clear so the fact can carry them; passing
			// _calendars itself would show only the new contents.
			var previousCalendars = _calendars.ToArray();

			_calendars.Clear();
			_calendars.AddRange(calendars);

			DomainFacts.Raise(new ProjectCalendarsChanged(projectId, previousCalendars, calendars));
		}
	}
}
