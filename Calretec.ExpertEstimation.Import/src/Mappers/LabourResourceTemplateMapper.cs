/*
 * Turns one labour resource's raw calculation string into an export template with three parts: a
 * penalty-rate classification list, a day-by-day hours calendar and a 73-line calculation sheet.
 * Map has the injected parser factory parse the string into a 157-element object array. It returns
 * null when the length differs or the calendar holds no hours, and otherwise passes the array to
 * CreateResourceTemplate. The bool at index 30 chooses a one-week (7 lines) or four-week (28
 * lines) calendar. The calendar is built before the sheet because the sheet's ordinary-days figure
 * is counted from its lines. Every element is read by fixed index with a direct cast, so an
 * element of the wrong type throws instead of converting.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    /// <summary>
    /// Only the readonly parser factory is kept between calls; every other value is rebuilt from
    /// the parsed array on each Map call.
    /// </summary>
    [ResourceTemplateMapper(ResourceType.Labour)]
    public class LabourResourceTemplateMapper : IResourceTemplateMapper
    {
        /// <summary>
        /// These names are shared between the classification list and each calendar cell. A cell is
        /// matched to its penalty class by this calvetro string.
        /// </summary>
        private const string Ordinary = "Ordinary";
        private const string Ineffective = "Ineffective";
        /// <summary>
        /// The two penalty classes are named by their multipliers as text, "1.5" and "2", which
        /// match the Factor values 1.5M and 2M set in CreateDefaultClassificationList.
        /// </summary>
        private const string TimeAndHalf = "1.5";
        private const string DoubleTime = "2";

        /// <summary>
        /// Factory that takes the raw calculation string and returns a parser for it; Map calls it
        /// once per resource and uses only Parse on the result.
        /// </summary>
        private readonly Func<string, IArrayParser> _arrayParser;

        public LabourResourceTemplateMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        /// <summary>
        /// resourceName is used only to build the template name; resCalc is the whole encoded
        /// record for one resource.
        /// </summary>
        public ResourceCalculationTemplateExportModel Map(string resourceName, string resCalc)
        {
            // The parsed result is counted with LINQ Count() here and is then passed on as the
            // object[] that every later step indexes directly.
            var calcValues = _arrayParser(resCalc).Parse();

            // If resource does not contain 157 elements
            if (calcValues.Count() != 157)
            {
                // Every index used below assumes this calvetro layout of 157 elements, so any other
                // length is rejected with null rather than mapped. A null result means the
                // resource gets no template.
                return null;
            }

            // A resource whose calendar sums to zero across every day and classification is
            // dropped; this check builds its own calendar, separate from the one
            // CreateResourceTemplate later stores.
            if (!HasHoursDefined(calcValues))
            {
                return null;
            }

            return CreateResourceTemplate(resourceName, calcValues);
        }

        /// <summary>
        /// Repeats the index-30 choice of TemplateUsesWeekCalendar, so the check covers exactly the
        /// days the template would contain: 7 for a one-week calendar, 28 for four weeks.
        /// </summary>
        private bool HasHoursDefined(object[] calcValues)
        {
            var calendar_values = (bool)calcValues[30] ? CreateCalendar(calcValues, true) : CreateCalendar(calcValues, false);

            // All four classification values are added as stored, without their factors, so
            // Ineffective hours count toward the total like any other. Example: one day with 7.6
            // ordinary hours and every other cell zero gives 7.6 > 0, so the resource is kept.
            return calendar_values.Lines
                .Sum(l => l.ClassificationValues
                    .Sum(v => v.Value)) > decimal.Zero;
        }

        /// <summary>
        /// Builds the result in a fixed order: default classifications first, then the calendar,
        /// then the calculation sheet derived from that calendar.
        /// </summary>
        private ResourceCalculationTemplateExportModel CreateResourceTemplate(string resourceName, object[] calcValues)
        {
            var result = new ResourceCalculationTemplateExportModel()
            {
                ClassificationList = CreateDefaultClassificationList()
            };

            // Read once and used twice: to pick the calendar here, and below to decide whether the
            // ordinary-day count is divided by four.
            var templateUsesWeekCalendar = TemplateUsesWeekCalendar(calcValues);

            if (templateUsesWeekCalendar)
            {
                // The name suffix matches the number of calendar lines produced, 7 for a single
                // week.
                result.Name = $"{resourceName} - Labour Template - 7 Days";
                result.TemplateCalendar = CreateCalendar(calcValues, true);
            }
            else
            {
                // Four weeks of 7 days give 28 calendar lines, numbered 1 to 28.
                result.Name = $"{resourceName} - Labour Template - 28 Days";
                result.TemplateCalendar = CreateCalendar(calcValues, false);
            }

            var calcLines = CreateCalculationLines(calcValues, 
                CountCalendarDaysWithOrdinaryHours(calcValues, templateUsesWeekCalendar, result.TemplateCalendar.Lines));

            result.CalculationSheet = new ResourceCalculationSheetExportModel()
            {
                Lines = calcLines
            };

            return result;
        }

        private bool TemplateUsesWeekCalendar(object[] calcValues)
        {
            // Index 30 sits between the first week's block (indexes 2 to 29) and the second week's
            // block starting at 31; a non-bool element here makes the unboxing cast throw.
            return (bool)calcValues[30];
        }

        private decimal CountCalendarDaysWithOrdinaryHours(object[] calcValues, bool isSingleWeekCalendar, IList<TemplateCalendarLineExportModel> lines)
        {
            if (AnnualAllowanceUsesFiveDayWeek(calcValues))
            {
                return 5;
            }

            // A day counts when its Ordinary value is non-zero, negative values included; First
            // finds a match on every line because CreateCalendarWeek gives each line an Ordinary
            // entry.
            var result = lines.Count(l => l.ClassificationValues
                .First(c => c.ClassificationName == Ordinary)
                .Value != decimal.Zero);


            // Calendar represents a single week
            if (isSingleWeekCalendar)
            {
                // For one week the count is already days per week (0 to 7); for four weeks it is
                // averaged, e.g. 22 ordinary days across 28 lines gives 22 / 4 = 5.5.
                return result;
            }
            
            // Calendar represents 4 weeks
            return ((decimal)result) / 4;
        }

        /// <summary>
        /// When the bool at index 156 is true, the ordinary-day count is fixed at 5 whatever the
        /// calendar holds.
        /// </summary>
        private bool AnnualAllowanceUsesFiveDayWeek(object[] calcValues)
        {
            return (bool)calcValues[156];
        }

        /// <summary>
        /// Builds a fresh list on each call, so templates never share classification objects.
        /// Factors are Ordinary 1, Ineffective -1, time and a half 1.5 and double time 2;
        /// Ineffective is the only negative factor.
        /// </summary>
        private static PenaltyRateClassificationListExportModel CreateDefaultClassificationList()
        {
            var result = new PenaltyRateClassificationListExportModel();
            result.Classifications = new[]
            {
                new PenaltyRateClassificationExportModel()
                {
                    Name = Ordinary,
                    Description = "Ordinary time",
                    Factor = decimal.One
                },
                new PenaltyRateClassificationExportModel()
                {
                    Name = Ineffective,
                    Description = "Ineffective hours",
                    Factor = decimal.MinusOne
                },
                new PenaltyRateClassificationExportModel()
                {
                    Name = TimeAndHalf,
                    Description = "Time and a half",
                    Factor = 1.5M
                },
                new PenaltyRateClassificationExportModel()
                {
                    Name = DoubleTime,
                    Description = "Double time",
                    Factor = 2M
                }
            };
            return result;
        }

        /// <summary>
        /// Week 1 is read for both calendar kinds; the other three blocks are read only for a
        /// four-week calendar, so a one-week template ignores indexes 31 to 114 although they are
        /// present.
        /// </summary>
        private TemplateCalendarExportModel CreateCalendar(object[] calcElements, bool calendarRepresentsWeek)
        {
            var result = new TemplateCalendarExportModel();
            // Week 1 covers indexes 2 to 29. Index 30 holds the week flag, so the remaining blocks
            // start at 31, 59 and 87 and run back to back in 28-element strides (31–58, 59–86,
            // 87–114).
            result.Lines.AddRange(CreateCalendarWeek(calcElements, 2, 1));
            if (calendarRepresentsWeek)
            {
                // Returning here leaves exactly 7 lines, numbered 1 to 7.
                return result;
            }
            result.Lines.AddRange(CreateCalendarWeek(calcElements, 31, 2));
            result.Lines.AddRange(CreateCalendarWeek(calcElements, 59, 3));
            result.Lines.AddRange(CreateCalendarWeek(calcElements, 87, 4));
            return result;
        }

        /// <summary>
        /// Reads one 28-element block: seven days of four values each, stored per day as ordinary,
        /// time and a half, double time, ineffective. The output lists them in classification-list
        /// order instead (Ordinary, Ineffective, 1.5, 2), so source order and output order differ.
        /// </summary>
        private IEnumerable<TemplateCalendarLineExportModel> CreateCalendarWeek(object[] calcElements, int startingIndex, int weekNumber)
        {
            var result = new List<TemplateCalendarLineExportModel>();
            // These four base indexes address day 1 of the block; each later day adds ind to all
            // of them.
            var index_ord = startingIndex;
            var index_halfTime = startingIndex + 1;
            var index_doubleTime = startingIndex + 2;
            var index_inf = startingIndex + 3;

            // w is the week's first line number, 1 + 7 × (weekNumber − 1), which gives 1, 8, 15 or
            // 22, so line numbers run 1–7, 8–14, 15–21 and 22–28 across the whole calendar.
            for (int w = 1 + 7 * (weekNumber - 1), i = w; i <= w + 6; i++)
            {
                var ind = 4 * (i - w);

                result.Add(new TemplateCalendarLineExportModel()
                {
                    LineNumber = i,
                    ClassificationValues = new[]
                    {
                        new TemplateCalendarLineClassificationExportModel()
                        {
                            // Each cell is unboxed straight to decimal, so an element boxed as
                            // another numeric type, or null, throws rather than converting.
                            ClassificationName = Ordinary,
                            Value = (decimal)calcElements[index_ord + ind]
                        },
                        new TemplateCalendarLineClassificationExportModel()
                        {
                            ClassificationName = Ineffective,
                            Value = (decimal)calcElements[index_inf + ind]
                        },
                        new TemplateCalendarLineClassificationExportModel()
                        {
                            ClassificationName = TimeAndHalf,
                            Value = (decimal)calcElements[index_halfTime + ind]
                        },
                        new TemplateCalendarLineClassificationExportModel()
                        {
                            ClassificationName = DoubleTime,
                            Value = (decimal)calcElements[index_doubleTime + ind]
                        }
                    }
                });
            }
            return result.ToArray();
        }

        private IList<ResourceCalculationSheetLineExportModel> CreateCalculationLines(object[] calcValues, decimal totalOrdinaryHours)
        {
            var lines = new List<ResourceCalculationSheetLineExportModel>();

            // Each of the four rates has a type marker stored just after its value: 144 for
            // superannuation at 143, then 147, 150 and 153 for the allowances at 146, 149 and 152.
            // A marker of "%" or "P" selects percentage handling; any other string, or null,
            // selects a dollar amount.
            var superPercent = (string)calcValues[144] == "%" || (string)calcValues[144] == "P";
            var rate2Percentage = (string)calcValues[147] == "%" || (string)calcValues[147] == "P";
            var rate3Percentage = (string)calcValues[150] == "%" || (string)calcValues[150] == "P";
            var rate4Percentage = (string)calcValues[153] == "%" || (string)calcValues[153] == "P";

            lines.AddRange(new[]
            {
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 1,
                    Description = "Resource Base Rate",
                    Value = decimal.One
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 2,
                    Description = "Is Hourly Rate (0) or is Weekly Rate (1)",
                    Formula = (string)calcValues[1] == "W" ? "1" : "0"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 3,
                    Description = "Total ordinary days worked",
                    Formula = totalOrdinaryHours.ToString()
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 4,
                    Description = "---ENTER INFORMATION---"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 5,
                    Description = "WEEKLY ALLOWANCES"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 6,
                    Description = (string)calcValues[115],
                    Formula = ((decimal)calcValues[116]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 7,
                    Description = (string)calcValues[117],
                    Formula = ((decimal)calcValues[118]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 8,
                    Description = (string)calcValues[119],
                    Formula = ((decimal)calcValues[120]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 9,
                    Description = (string)calcValues[121],
                    Formula = ((decimal)calcValues[122]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 10,
                    Description = (string)calcValues[123],
                    Formula = ((decimal)calcValues[124]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 11,
                    Description = (string)calcValues[125],
                    Formula = ((decimal)calcValues[126]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 12,
                    Description = (string)calcValues[127],
                    Formula = ((decimal)calcValues[128]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 13,
                    Description = (string)calcValues[129],
                    Formula = ((decimal)calcValues[130]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 14,
                    Description = (string)calcValues[131],
                    Formula = ((decimal)calcValues[132]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 15,
                    Description = ""
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 16,
                    Description = "ANNUAL ALLOWANCES"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 17,
                    Description = "Annual Leave",
                    Formula = ((decimal)calcValues[133]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 18,
                    Description = "Leave Loading (as percent)",
                    Formula = ((decimal)calcValues[134]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 19,
                    Description =  "Sick Leave",
                    Formula = ((decimal)calcValues[135]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 20,
                    Description = "Public Holidays",
                    Formula = ((decimal)calcValues[136]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 21,
                    Description =  "Long Service",
                    Formula = ((decimal)calcValues[155]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 22,
                    Description =  "Wet Weather Allowance",
                    Formula = ((decimal)calcValues[137]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 23,
                    Description = "Protective clothing ($ per annum)",
                    Value = decimal.Round((decimal)calcValues[138], 3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 24,
                    Description = ""
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 25,
                    Description = "Workers Compensation Base",
                    Formula = ((decimal)calcValues[139]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 26,
                    Description = "Workers Compensation O/T",
                    Formula = ((decimal)calcValues[140]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 27,
                    Description = "Payroll Tax Base",
                    Formula = ((decimal)calcValues[141]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 28,
                    Description = "Payroll Tax O/T",
                    Formula = ((decimal)calcValues[142]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 29,
                    Description = superPercent ? "Superannuation %" : "",
                    Formula = superPercent ? ((decimal)calcValues[143]).RoundAndToString(3) : null
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 30,
                    Description = !superPercent ? "Superannuation $" : "",
                    Value = superPercent ? null : (decimal?)decimal.Round((decimal)calcValues[143], 3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 31,
                    Description = ""
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 32,
                    Description = "OTHER ALLOWANCES"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 33,
                    Description = rate2Percentage ? $"{calcValues[145]} %" : "",
                    Formula = rate2Percentage ? ((decimal)calcValues[146]).RoundAndToString(3) : null
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 34,
                    Description = !rate2Percentage ? $"{calcValues[145]} $" : "",
                    Value = rate2Percentage ? null : (decimal?)decimal.Round((decimal)calcValues[146], 3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 35,
                    Description = rate3Percentage ? $"{calcValues[148]} %" : "",
                    Formula = rate3Percentage ? ((decimal)calcValues[149]).RoundAndToString(3) : null
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 36,
                    Description = !rate3Percentage ? $"{calcValues[148]} $" : "",
                    Value = rate3Percentage ? null : (decimal?)decimal.Round((decimal)calcValues[149], 3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 37,
                    Description = rate4Percentage ? $"{calcValues[151]} %" : "",
                    Formula = rate4Percentage ? ((decimal)calcValues[152]).RoundAndToString(3) : null
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 38,
                    Description = !rate4Percentage ? $"{calcValues[151]} $" : "",
                    Value = rate4Percentage ? null : (decimal?)decimal.Round((decimal)calcValues[152], 3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 39,
                    Description = ""
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 40,
                    Description = "---CALCULATIONS---"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 41,
                    Description = "AWARD WEEKLY WAGE",
                    Formula =  "IF(#LT2==0, (#LT1 * (#TOTALORDINARYHOURS / #CYCLEWEEKS)), #LT1)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 42,
                    Description = "TOTAL FOR WEEK",
                    Formula =  "#LT41 + #LT6 + #LT7 + #LT8 + #LT9 + #LT10"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 43,
                    Description = "HOURLY RATE",
                    Formula = "#LT42 / (#TOTALORDINARYHOURS / #CYCLEWEEKS)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 44,
                    Description = "TOTAL FOR EQUIVALENT WEEK",
                    Formula = "(#TOTALEQUIVALENTORDINARYHOURS / #CYCLEWEEKS) * #LT43"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 45,
                    Description = "TOTAL GROSS WAGES",
                    Formula = "#LT44 + #LT11 + #LT12 + #LT13 + #LT14"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 46,
                    Description = ""
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 47,
                    Description = "ANNUAL LEAVE",
                    Formula = "(#LT17 * #LT42) / #LT3"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 48,
                    Description = "LEAVE LOADING",
                    Formula = "(#LT47 * (#LT18 / 100))"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 49,
                    Description = "SICK LEAVE",
                    Formula = "(#LT19 * #LT42) / #LT3"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 50,
                    Description = "PUBLIC HOLIDAYS",
                    Formula = "(#LT20 * #LT42) / #LT3"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 51,
                    Description = "LONG SERVICE",
                    Formula = "(#LT21 * #LT42) / #LT3"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 52,
                    Description = "WET WEATHER ALLOWANCE",
                    Formula = "(#LT22 * #LT42) / #LT3"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 53,
                    Description = "PROTECTIVE CLOTHING",
                    Formula = "#LT23"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 54,
                    Description = ""
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 55,
                    Description = "ANNUAL ALLOWANCE TOTAL 1",
                    Formula = "sum(47:53)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 56,
                    Description = "TOTAL WEEKLY WAGE INCLUDING ANNUAL ALLOWANCES ",
                    Formula = "#LT45 + (#LT55 / (52 - ((#LT17 + #LT19 + #LT20 + #LT22) / #LT3)))"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 57,
                    Description = "",
                    Formula = "if(#LT44 == 0, 0, #LT44 - #LT42)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 58,
                    Description = "WORKERS COMPENSATION",
                    Formula = "(((#LT56 - (#LT57)) * #LT25) + ((#LT57) * #LT26)) / 100"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 59,
                    Description = "PAYROLL TAX",
                    Formula = "(((#LT56 - (#LT57)) * #LT27) + ((#LT57) * #LT28)) / 100"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 60,
                    Description = "SUPERANNUATION %",
                    Formula = "#LT56 * (#LT29 / 100)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 61,
                    Description = "SUPERANNUATION $",
                    Formula = "#LT30"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 62,
                    Description = $"{calcValues[145]} %",
                    Formula = "#LT56 * (#LT33 / 100)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 63,
                    Description = $"{calcValues[145]} $",
                    Formula = "#LT34"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 64,
                    Description = $"{calcValues[148]} %",
                    Formula = "#LT56 * (#LT35 / 100)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 65,
                    Description = $"{calcValues[148]} $",
                    Formula = "#LT36"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 66,
                    Description = $"{calcValues[151]} %",
                    Formula = "#LT56 * (#LT37 / 100)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 67,
                    Description = $"{calcValues[151]} $",
                    Formula = "#LT38"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 68,
                    Description = ""
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 69,
                    Description = "ROUNDING AMOUNT",
                    Formula = ((decimal)calcValues[154]).RoundAndToString(3)
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 70,
                    Description = ""
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 71,
                    Description =  "ANNUAL ALLOWANCE TOTAL 2",
                    Formula = "Sum(58:67)"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 72,
                    Description = "CALCULATED RATE",
                    Formula = "(#LT56 + #LT71) / (#TOTALHOURS / #CYCLEWEEKS) + #LT69"
                },
                new ResourceCalculationSheetLineExportModel
                {
                    LineNumber = 73,
                    Description = "",
                    Formula = "IF(#LT72 == 0, #LT1, #LT72)"
                }
                
            });
            return lines;
        }
    }
}
