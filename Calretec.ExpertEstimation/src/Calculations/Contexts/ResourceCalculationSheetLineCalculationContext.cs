/*
 * Provides the evaluation context for one line of a resource calculation sheet. A formula writes
 * its results through Total, Result and FormulaResult, and each write is logged as text in
 * Actions. Names are resolved in a fixed order: the seven reserved calendar names come from the
 * parent's CalendarTotals, other names come from the parent's Variables, and line references read
 * earlier lines from the parent's AllLines. The first time a name is resolved for a line, a
 * ReferencedDefine with its value is recorded on that line. Later resolutions of the same name
 * return current values but leave that record unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public class ResourceCalculationSheetLineCalculationContext : IResourceCalculationSheetLineCalculationContext
    {
        /// <summary>
        /// Resolve upper-cases the incoming name before comparing it with these constants, so the
        /// constants must stay upper case to match.
        /// </summary>
        public const string WorkingDaysVariable = "WORKINGDAYS";
        public const string WorkingWeeksVariable = "WORKINGWEEKS";
        public const string CycleDaysVariable = "CYCLEDAYS";
        public const string TotalOrdinaryHoursVariable = "TOTALORDINARYHOURS";
        public const string TotalHoursVariable = "TOTALHOURS";
        public const string TotalEquivalentOrdinaryHoursVariable = "TOTALEQUIVALENTORDINARYHOURS";
        public const string CycleWeeksVariable = "CYCLEWEEKS";

        /// <summary>
        /// This property is not set in the constructor, so it stays null until assigned.
        /// </summary>
        public List<Range<int>> ReferencedLineNumbers { get; set; }

        /// <summary>
        /// Lists the same seven names that Resolve checks before it falls back to the parent's
        /// variables.
        /// </summary>
        public virtual IEnumerable<string> ReservedVariables
        {
            get
            {
                yield return WorkingDaysVariable;
                yield return WorkingWeeksVariable;
                yield return CycleDaysVariable;
                yield return TotalOrdinaryHoursVariable;
                yield return TotalHoursVariable;
                yield return TotalEquivalentOrdinaryHoursVariable;
                yield return CycleWeeksVariable;
            }
        }

        public ResourceCalculationSheetLineCalculationContext(
            IResourceCalculationSheetCalculationContext parentContext,
            IResourceCalculationSheetLineCalculationResult line)
        {
            ParentContext = parentContext;
            Actions = new List<string>();
            CurrentLine = line;
        }

        public IResourceCalculationSheetCalculationContext ParentContext { get; private set; }

        /// <summary>
        ///     Sets the result of an unrounded calculation.
        ///     In some cases, this might be null if the result could not be calculated.
        /// </summary>
        public decimal? Total
        {
            get => CurrentLine.Total;
            set
            {
                CurrentLine.Total = value;
                AddAction("total", value);
            }
        }

        /// <summary>
        /// Reads and writes the same stored value as Total, but a null assignment is stored as zero
        /// instead of null.
        /// </summary>
        public decimal? Result
        {
            get => CurrentLine.Total;
            set
            {
                var rounded = value ?? 0.0M;
                CurrentLine.Total = rounded;
                AddAction("total", rounded);
            }
        }

        /// <summary>
        /// This is a separate field from Total. Line references with the LR prefix read this value
        /// from earlier lines. A null assignment is stored as zero.
        /// </summary>
        public decimal? FormulaResult
        {
            get => CurrentLine.FormulaResult;
            set
            {
                var rounded = value ?? 0.0M;
                CurrentLine.FormulaResult = rounded;
                AddAction("formula result", rounded);
            }
        }

        /// <summary>
        /// The value is formatted with the current culture, so the decimal separator in the logged
        /// action text depends on the thread's culture.
        /// </summary>
        private void AddAction(string field, decimal? rounded)
        {
            var result = rounded == null ? "null" : rounded.ToString();
            Actions.Add($"Set {field} to {result}");
        }

        /// <summary>
        /// The setter is protected internal, so subclasses or code in the same assembly can point
        /// this context at a different line result.
        /// </summary>
        protected internal IResourceCalculationSheetLineCalculationResult CurrentLine { get; set; }

        public int LineNumber => CurrentLine.LineNumber;

        public Dictionary<string, IReferenceDefine> ReferencedDefines => CurrentLine.ReferencedDefines;

        public IList<string> Actions { get; set; }

        /// <summary>
        /// Because of upper-casing, "workingDays" matches WORKINGDAYS. Reserved calendar names take
        /// precedence over a variable with the same name. Returns null when the name is neither
        /// reserved nor defined.
        /// </summary>
        public virtual decimal? Resolve(string variableName)
        {
            variableName = variableName.ToUpper();
            if (variableName == WorkingDaysVariable)
            {
                return ResolveWorkingDays();
            }

            if (variableName == WorkingWeeksVariable)
            {
                return ResolveWorkingWeeks();
            }

            if (variableName == TotalHoursVariable)
            {
                return ResolveTotalHours();
            }

            if (variableName == TotalOrdinaryHoursVariable)
            {
                return ResolveTotalOrdinaryHours();
            }

            if (variableName == TotalEquivalentOrdinaryHoursVariable)
            {
                return ResolveTotalEquivalentOrdinaryHours();
            }

            if (variableName == CycleDaysVariable)
            {
                return ResolveCycleDays();
            }

            if (variableName == CycleWeeksVariable)
            {
                return ResolveCycleWeeks();
            }

            // AddUsage runs on every resolution, not only the first. A variable that is not a
            // GlobalVariable is recorded with LocalDefine scope and a null Description and
            // Reference.
            if (ParentContext.Variables.TryGet(variableName, out var x))
            {
                var global = x as GlobalVariable;
                x.AddUsage(CurrentLine.Id);

                if (!CurrentLine.ReferencedDefines.ContainsKey(variableName))
                {
                    CurrentLine.ReferencedDefines.Add(variableName, new ReferencedDefine
                        {
                            Name = x.Name,
                            Value = x.Value,
                            Description = global?.Description,
                            Reference = global?.Reference,
                            Scope = global?.VariableType ?? DefinedValueType.LocalDefine
                        }
                    );
                }

                return x.Value;
            }

            return null;
        }

        /// <summary>
        /// Each calendar resolver follows the same pattern. It reads the parent's CalendarTotals on
        /// every call and records the value once, with ResourceCalculationReference scope, under
        /// its reserved name.
        /// </summary>
        private decimal? ResolveWorkingWeeks()
        {
            var workingWeeks = ParentContext.CalendarTotals.WorkingWeeks;

            if (!CurrentLine.ReferencedDefines.ContainsKey(WorkingWeeksVariable))
            {
                CurrentLine.ReferencedDefines.Add(WorkingWeeksVariable, new ReferencedDefine
                    {
                        Name = WorkingWeeksVariable,
                        Value = workingWeeks,
                        Scope = DefinedValueType.ResourceCalculationReference
                    }
                );
            }

            return workingWeeks;
        }

        private decimal? ResolveWorkingDays()
        {
            var workingDays = ParentContext.CalendarTotals.WorkingDays;

            if (!CurrentLine.ReferencedDefines.ContainsKey(WorkingDaysVariable))
            {
                CurrentLine.ReferencedDefines.Add(WorkingDaysVariable, new ReferencedDefine
                    {
                        Name = WorkingDaysVariable,
                        Value = workingDays,
                        Scope = DefinedValueType.ResourceCalculationReference
                    }
                );
            }

            return workingDays;
        }

        private decimal? ResolveTotalEquivalentOrdinaryHours()
        {
            var totalEquivalentOrdinaryHours = ParentContext.CalendarTotals.TotalEquivalentOrdinaryHours;

            if (!CurrentLine.ReferencedDefines.ContainsKey(TotalEquivalentOrdinaryHoursVariable))
            {
                CurrentLine.ReferencedDefines.Add(TotalEquivalentOrdinaryHoursVariable, new ReferencedDefine
                    {
                        Name = TotalEquivalentOrdinaryHoursVariable,
                        Value = totalEquivalentOrdinaryHours,
                        Scope = DefinedValueType.ResourceCalculationReference
                    }
                );
            }

            return totalEquivalentOrdinaryHours;
        }

        private decimal? ResolveTotalOrdinaryHours()
        {
            var totalOrdinaryHours = ParentContext.CalendarTotals.TotalOrdinaryHours;

            if (!CurrentLine.ReferencedDefines.ContainsKey(TotalOrdinaryHoursVariable))
            {
                CurrentLine.ReferencedDefines.Add(TotalOrdinaryHoursVariable, new ReferencedDefine
                    {
                        Name = TotalOrdinaryHoursVariable,
                        Value = totalOrdinaryHours,
                        Scope = DefinedValueType.ResourceCalculationReference
                    }
                );
            }

            return totalOrdinaryHours;
        }

        /// <summary>
        /// TOTALHOURS is taken from CalendarTotals.Total.
        /// </summary>
        private decimal? ResolveTotalHours()
        {
            var totalHours = ParentContext.CalendarTotals.Total;

            if (!CurrentLine.ReferencedDefines.ContainsKey(TotalHoursVariable))
            {
                CurrentLine.ReferencedDefines.Add(TotalHoursVariable, new ReferencedDefine
                    {
                        Name = TotalHoursVariable,
                        Value = totalHours,
                        Scope = DefinedValueType.ResourceCalculationReference
                    }
                );
            }

            return totalHours;
        }

        private decimal? ResolveCycleDays()
        {
            var cycleDays = ParentContext.CalendarTotals.CycleDays;

            if (!CurrentLine.ReferencedDefines.ContainsKey(CycleDaysVariable))
            {
                CurrentLine.ReferencedDefines.Add(CycleDaysVariable, new ReferencedDefine
                    {
                        Name = CycleDaysVariable,
                        Value = cycleDays,
                        Scope = DefinedValueType.ResourceCalculationReference
                    }
                );
            }

            return cycleDays;
        }

        private decimal? ResolveCycleWeeks()
        {
            var cycleWeeks = ParentContext.CalendarTotals.CycleWeeks;

            if (!CurrentLine.ReferencedDefines.ContainsKey(CycleWeeksVariable))
            {
                CurrentLine.ReferencedDefines.Add(CycleWeeksVariable, new ReferencedDefine
                    {
                        Name = CycleWeeksVariable,
                        Value = cycleWeeks,
                        Scope = DefinedValueType.ResourceCalculationReference
                    }
                );
            }

            return cycleWeeks;
        }

        /// <summary>
        /// These prefixes are joined with a line number to form ReferencedDefines keys, for example
        /// "LT3".
        /// </summary>
        public const string LineValueReferenceVariable = "LV";
        public const string LineResultReferenceVariable = "LR";
        public const string LineTotalReferenceVariable = "LT";

        public virtual decimal? ResolveLineReferences(string variableName, int lineNumber)
        {
            if (lineNumber >= CurrentLine.LineNumber)
            {
                throw new EvaluationException(
                    "The '#{0}' variable references line {1}. Only references to previous lines are allowed"
                        .FormatWith(variableName, lineNumber)
                );
            }

            var referencedLine = ParentContext.AllLines.First(l => l.LineNumber == lineNumber);
            switch (variableName.ToUpper())
            {
                case LineResultReferenceVariable:
                {
                    // LR reads FormulaResult, LV reads Value and LT reads Total, each treating
                    // null as zero. LR and LV are recorded with ResultReference scope and LT with
                    // TotalReference scope.
                    var result = referencedLine.FormulaResult ?? 0.0M;
                    var key = LineResultReferenceVariable + lineNumber.ToString(CultureInfo.InvariantCulture);
                    if (!CurrentLine.ReferencedDefines.Keys.Contains(key))
                    {
                        CurrentLine.ReferencedDefines.Add(key, new ReferencedDefine
                        {
                            Name = key,
                            Value = result,
                            Scope = DefinedValueType.ResultReference
                        });
                    }

                    return result;
                }
                case LineValueReferenceVariable:
                {
                    var result = referencedLine.Value ?? 0.0M;
                    var key = LineValueReferenceVariable + lineNumber.ToString(CultureInfo.InvariantCulture);
                    if (!CurrentLine.ReferencedDefines.Keys.Contains(key))
                    {
                        CurrentLine.ReferencedDefines.Add(key, new ReferencedDefine
                        {
                            Name = key,
                            Value = result,
                            Scope = DefinedValueType.ResultReference
                        });
                    }

                    return result;
                }
                case LineTotalReferenceVariable:
                {
                    var result = referencedLine.Total ?? 0.0M;
                    var key = LineTotalReferenceVariable + lineNumber.ToString(CultureInfo.InvariantCulture);
                    if (!CurrentLine.ReferencedDefines.Keys.Contains(key))
                    {
                        CurrentLine.ReferencedDefines.Add(key, new ReferencedDefine
                        {
                            Name = key,
                            Value = result,
                            Scope = DefinedValueType.TotalReference
                        });
                    }

                    return result;
                }
            }

            // Any prefix other than LV, LR or LT ends here.
            throw new ArgumentException("Unknown variable " + variableName, nameof(variableName));
        }
    }
}
