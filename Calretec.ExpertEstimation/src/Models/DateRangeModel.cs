/*
 * Holds a fixed start and finish date and counts the days between them, storing each count the
 * first time it is asked for. The calendar count uses the DateIterator extension. Working days
 * come from the same iteration with the finish date removed, then filtered by IsWorkingDay, and
 * each date's result is shared through a ConcurrentDictionary that the caller supplies.
 * GetTotalWorkingDays counts what GetWorkingDays yields and stores it, so the arguments of its
 * first call decide every later total.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Models
{
    public class DateRangeModel : IHaveADateRange
    {
        /// <summary>
        /// Both are null until the matching Get method first runs. StartDate and FinishDate are
        /// get-only, so the calendar count cannot go stale.
        /// </summary>
        private int? _totalCalendarDays;
        private int? _totalWorkingDays;

		public DateRangeModel(DateTime startDate, DateTime finishDate)
        {
            StartDate = startDate;
            FinishDate = finishDate;
        }

        public DateTime StartDate { get; }

        public DateTime FinishDate { get; }

        public int GetTotalCalendarDays()
        {
            if (_totalCalendarDays.HasValue) { return _totalCalendarDays.Value; }

            // The stored result is one less than the number of dates DateIterator yields for this
            // range: if it yields 5 dates, 4 is stored and returned.
            var totalCalendarDays = StartDate
                .DateIterator(FinishDate)
                .Count();

            _totalCalendarDays = totalCalendarDays - 1;
            return _totalCalendarDays.Value;
        }

        /// <summary>
        /// After the first call the arguments are ignored: a later call with other working weekdays
        /// or other non-working days gets the first total back.
        /// </summary>
        public int GetTotalWorkingDays(Weekdays workingDays, ISet<DateTime> nonWorkingDays, ConcurrentDictionary<DateTime, bool> workingDaysCache)
        {
            if (_totalWorkingDays.HasValue) { return _totalWorkingDays.Value; }

            _totalWorkingDays = GetWorkingDays(workingDays, nonWorkingDays, workingDaysCache).Count();

            return _totalWorkingDays.Value;
        }

        /// <summary>
        /// This is a deferred query, so nothing runs until it is enumerated, and each enumeration
        /// walks the range again. Except removes FinishDate and also drops repeated dates. The
        /// cache is keyed by date alone, so share it only between calls that use the same
        /// workingDays and nonWorkingDays; otherwise a result computed under one weekday pattern is
        /// reused under another.
        /// </summary>
        public IEnumerable<DateTime> GetWorkingDays(Weekdays workingDays, ISet<DateTime> nonWorkingDays, ConcurrentDictionary<DateTime, bool> workingDaysCache)
        {
            return StartDate
                .DateIterator(FinishDate)
                .Except(new[] { FinishDate })
                .Where(date => workingDaysCache.GetOrAdd(date, dateToTest => dateToTest.IsWorkingDay(workingDays, nonWorkingDays)));
        }
    }
}
