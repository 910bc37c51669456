/*
 * Evaluation context for a single line of a metric calculation sheet. It resolves named variables
 * from the parent sheet's variables and resolves references to earlier lines' totals and resource
 * usage results. Each resolution records the name on the current line's ReferencedDefines once,
 * keyed by name, so the line keeps a record of what it depended on. Setting Total or Result writes
 * the line's total and appends a readable action string. Line references may point only to lower
 * line numbers, so a line can depend only on lines before it.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Calretec.ExpertEstimation.Calculations.Contexts.Modules;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Models.Calculation.Common;
    using Calretec.ExpertEstimation.Models.Calculation.Metrics;
    using Calretec.ExpertEstimation.Utils;

    public class MetricCalculationSheetLineCalculationContext : IMetricCalculationSheetLineCalculationContext
    {
        public const string LineTotalReferenceVariable = "LT";
        public const string LineUsageReferenceVariable = "LU";
        /// <summary>
        /// Maps each line-reference prefix to the define type recorded for it.
        /// ResolveResourceUsageReference looks the upper-cased prefix up here when it first records
        /// a reference.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, DefinedValueType> LineReferenceDefinedTypeMap = new Dictionary<string, DefinedValueType> {
            {LineUsageReferenceVariable, DefinedValueType.ResourceUsageReference},
            {LineTotalReferenceVariable, DefinedValueType.TotalReference}
        }.AsReadOnly();

        public MetricCalculationSheetLineCalculationContext(
            IMetricCalculationSheetCalculationContext parentContext,
            IMetricCalculationSheetLineCalculationModel line)
        {
            this.ParentContext = parentContext;
            this.Actions = new List<string>();
            this.CurrentLine = line;
        }

        /// <summary>
        /// Each read returns a new proxy over the parent's cache. Its callback hands any reported
        /// reference to the current line through SetLineResourceUsageReference.
        /// </summary>
        public ResourceUsageCache ResourceUsageCache => this.ParentContext.ResourceUsageCache.Proxy((reference) =>
        {
            this.CurrentLine.SetLineResourceUsageReference(reference);
        });

        public virtual IEnumerable<string> ReservedVariables
        {
            get
            {
                // The base line context reserves no names; derived contexts override this to add
                // their own.
                yield break;
            }
        }

        public IMetricCalculationSheetCalculationContext ParentContext { get; private set; }

        public List<Range<int>> ReferencedLineNumbers { get; set; }

        /// <summary>
        /// Total accepts null as given and logs it as 'Set total to null'.
        /// </summary>
        public decimal? Total
        {
            get
            {
                return this.CurrentLine.Total;
            }

            set
            {
                this.CurrentLine.Total = value;
                this.AddAction("total", value);
            }
        }

        /// <summary>
        /// Result reads the same Total. When set, null is stored as 0: setting Result to null
        /// leaves Total at 0 and logs 'Set total to 0'.
        /// </summary>
        public decimal? Result
        {
            get
            {
                return this.CurrentLine.Total;
            }

            set
            {
                var roundedResult = value ?? 0;
                this.CurrentLine.Total = roundedResult;
                this.AddAction("total", roundedResult);
            }
        }

        private void AddAction(string field, decimal? rounded)
        {
            // A null nullable formats as an empty string, so null is spelled out to keep the
            // action text readable.
            string roundedString = rounded.HasValue ? rounded.ToString() : "null";
            this.Actions.Add("Set {0} to {1}".FormatWith(field, roundedString));
        }

        protected internal IMetricCalculationSheetLineCalculationModel CurrentLine { get; set; }

        public int LineNumber => this.CurrentLine.LineNumber;

        public Guid Id => this.CurrentLine.Id;

        public Dictionary<string, IReferencedDefineCalculationModel> ReferencedDefines => this.CurrentLine.ReferencedDefines;

        public IList<string> Actions { get; set; }

        public virtual decimal? Resolve(string variableName)
        {
            variableName = variableName.ToUpper();
            // The name is upper-cased before lookup, so 'rate' and 'RATE' find the same variable.
            if (this.ParentContext.Variables.TryGet(variableName, out var variable))
            {
                var globalVariable = variable as GlobalVariable;
                // Usage is recorded on every resolve, even when this line already holds the
                // define.
                variable.AddUsage(this.CurrentLine.Id);

                if (!this.CurrentLine.ReferencedDefines.ContainsKey(variableName))
                {
                    // Variables that are not GlobalVariable are recorded as local defines with
                    // null description and reference. The value is captured at the time of the
                    // first resolve.
                    this.CurrentLine.ReferencedDefines.Add(variableName, new ReferencedDefineCalculationModel(globalVariable?.VariableType ?? DefinedValueType.LocalDefine, variable.Name, globalVariable?.Description, globalVariable?.Reference, variable.Value));
                }
                return variable.Value;
            }

            // Unknown names give null rather than an exception, and nothing is recorded for them.
            return null;
        }

        public virtual decimal? ResolveLineReferences(string variableName, int lineNumber)
        {
            if (lineNumber >= this.CurrentLine.LineNumber)
            {
                throw new EvaluationException("The '#{0}' variable references line {1}. Only references to previous lines are allowed".FormatWith(variableName, lineNumber));
            }

            // First throws InvalidOperationException if no line has that number. ReferencedLine,
            // by contrast, reports a missing line as an EvaluationException.
            var referencedLine = this.ParentContext.AllLines.First(l => l.LineNumber == lineNumber);

            // Only the line-total prefix is handled here; any other name reaches the
            // ArgumentException below.
            if (variableName.ToUpper() == LineTotalReferenceVariable)
            {
                // A referenced line with no total yet counts as 0.
                var lineTotal = referencedLine.Total ?? 0;

                var lineTotalVariable = LineTotalReferenceVariable + lineNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);

                if (!this.CurrentLine.ReferencedDefines.Keys.Contains(lineTotalVariable))
                {
                    this.CurrentLine.ReferencedDefines.Add(lineTotalVariable, new ReferencedDefineCalculationModel(
                        DefinedValueType.TotalReference,
                        lineTotalVariable,
                        $"Total of Line {lineNumber}",
                        string.Empty,
                        lineTotal));
                }

                return lineTotal;
            }

            throw new ArgumentException("Unknown variable " + variableName, nameof(variableName));
        }

        public virtual ResourceUsageReference ResolveResourceUsageReference(string variable, int lineNumber)
        {
            var variableName = variable.ToUpper();
            // The referenced line is validated before anything is recorded, so an invalid
            // reference leaves ReferencedDefines unchanged.
            var referencedLine = ReferencedLine(lineNumber);

            var resourceUsageVariable = variableName + lineNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!this.CurrentLine.ReferencedDefines.ContainsKey(resourceUsageVariable))
            {
                this.CurrentLine.ReferencedDefines.Add(resourceUsageVariable, new ReferencedDefineCalculationModel(
                    LineReferenceDefinedTypeMap[variableName],
                    resourceUsageVariable,
                    $"Resource usage result of Line #{lineNumber}",
                    string.Empty));
            }

            // The value comes from the referenced line's stored usage reference, not from this
            // line's cache.
            return referencedLine.LineResourceUsageReference;
        }

        private MetricCalculationSheetLineCalculationModel ReferencedLine(int lineNumber)
        {
            if (lineNumber >= this.CurrentLine.LineNumber)
            {
                throw new EvaluationException($"The variable on line {this.CurrentLine.LineNumber} references line {lineNumber}, only previous lines are allowed.");
            }

            // SingleOrDefault throws if two lines share the number. A line that is not a
            // MetricCalculationSheetLineCalculationModel also counts as missing.
            if (!(this.ParentContext.AllLines.SingleOrDefault(line => line.LineNumber == lineNumber) is MetricCalculationSheetLineCalculationModel referencedLine))
            {
                throw new EvaluationException($"No valid reference exists for line {lineNumber}");
            }

            return referencedLine;
        }
    }
}
