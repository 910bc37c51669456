/*
 * Provides the evaluation context for one take-off line. It has the same Total and Result handling
 * as the resource calculation sheet line context, but it has no reserved calendar names and no
 * FormulaResult. Resolve upper-cases the name, looks it up in the parent's Variables, and records
 * a ReferencedDefine the first time the name is resolved. ResolveLineReferences accepts only
 * earlier line numbers and recognizes no reference prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public class TakeOffLineCalculationContext : ITakeOffLineCalculationContext
    {
        public TakeOffLineCalculationContext(ITakeOffCalculationContext parentContext,
            ITakeOffLineCalculationResult line)
        {
            ParentContext = parentContext;
            Actions = new List<string>();
            CurrentLine = line;
        }

        public ITakeOffCalculationContext ParentContext { get; private set; }

        /// <summary>
        /// This property is not set in the constructor, so it stays null until assigned.
        /// </summary>
        public List<Range<int>> ReferencedLineNumbers { get; set; }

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
        /// Reads and writes the same stored value as Total, but a null assignment is stored as
        /// zero.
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
        /// The value is formatted with the current culture, so the logged action text depends on
        /// the thread's culture.
        /// </summary>
        private void AddAction(string field, decimal? rounded)
        {
            var result = rounded == null ? "null" : rounded.ToString();
            Actions.Add($"Set {field} to {result}");
        }

        protected internal ITakeOffLineCalculationResult CurrentLine { get; set; }

        public int LineNumber => CurrentLine.LineNumber;

        public Guid Id => CurrentLine.Id;

        public IList<string> Actions { get; set; }

        /// <summary>
        /// Lookups ignore case because the name is upper-cased first. AddUsage runs on every call,
        /// while the ReferencedDefine is added only once per name. Returns null for unknown names.
        /// </summary>
        public virtual decimal? Resolve(string variableName)
        {
            variableName = variableName.ToUpper();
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
        /// A reference to the current or a later line throws EvaluationException. Otherwise, First
        /// throws if no line has that number, and if a line is found, ArgumentException is thrown
        /// because no prefix is matched.
        /// </summary>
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
            throw new ArgumentException("Unknown variable " + variableName, nameof(variableName));
        }
    }
}
