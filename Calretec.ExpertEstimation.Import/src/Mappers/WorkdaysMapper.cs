/*
 * Combines the parsed true/false workday flags into one Weekdays value by OR-ing together each
 * weekday whose flag is set.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class WorkdaysMapper : IWorkdaysMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public WorkdaysMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public Weekdays GetWorkdays(Model.IWorkdays workdays)
        {
            var weekdays = Enum.GetValues(typeof(Weekdays)).Cast<Weekdays>().ToArray();
            
            // Flags are matched by position to Weekdays values in Enum.GetValues order, which is
            // sorted by underlying value; more flags than values throws.
            var included = _arrayParser(workdays.Workday)
                .Parse()
                .Select((included, index) => new
                                             {
                                                 Weekday = weekdays[index],
                                                 IsIncluded = (bool) included
                                             });
            
            Weekdays? selected = null;

            // The query is lazy, so the parsing and casts run here.
            foreach (var weekday in included.Where(v => v.IsIncluded))
            {
                selected = selected == null
                           ? weekday.Weekday
                           : selected | weekday.Weekday;
            }

            // If no flag is true, selected stays null and Value throws InvalidOperationException.
            return selected.Value;
        }
    }
}   
