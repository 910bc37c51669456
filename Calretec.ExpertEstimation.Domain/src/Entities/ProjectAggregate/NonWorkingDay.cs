/*
 * A named date range, inclusive at both ends, that Calendar.GetNonWorkingDays expands into single
 * non-working dates. A range whose FinishDate is before StartDate is accepted and yields no dates.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract(Surrogate = typeof(NonWorkingDaySurrogate))]
	public class NonWorkingDay : INonWorkingDay
	{
		public NonWorkingDay()
		{
		}

		[JsonConstructor]
		public NonWorkingDay(string name, DateTime startDate, DateTime finishDate)
		{
			Name = name;
			StartDate = startDate;
			FinishDate = finishDate;
		}

        public string Name { get; private set; }

        public DateTime StartDate { get; private set; }

        public DateTime FinishDate { get; private set; }
	}
}
