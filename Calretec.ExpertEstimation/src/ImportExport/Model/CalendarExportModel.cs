/*
 * Data contract for a calendar: its working weekdays plus non-working date ranges, which
 * GetNonWorkingDays expands into individual dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="ICalendar"/>.
    /// </summary>
    [DataContract(Name = "Calendar", Namespace = "http://estimation.example/ExpertEstimation")]
    public class CalendarExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Weekdays WorkingDays { get; set; }


        [DataMember]
        public NonWorkingDayExportModel[] NonWorkingDays { get; set; }


        public ISet<DateTime> GetNonWorkingDays()
        {
            HashSet<DateTime> set = new HashSet<DateTime>();
            // NonWorkingDays must be non-null here; an empty array gives an empty set.
            foreach (NonWorkingDayExportModel nonWorkingDay in NonWorkingDays)
            {
                // Both ends are inclusive and each step keeps the start's time of day, so 1 to 3
                // Jan gives three dates. Overlapping ranges collapse in the set, and a finish
                // before its start adds nothing.
                for (DateTime currentDate = nonWorkingDay.StartDate; currentDate <= nonWorkingDay.FinishDate; currentDate = currentDate.AddDays(1.0))
                {
                    set.Add(currentDate);
                }
            }
            return set;
        }
    }
}
