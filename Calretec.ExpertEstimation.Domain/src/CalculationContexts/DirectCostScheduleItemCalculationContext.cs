using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    /// <summary>
    /// Calculation context containing all required info to calculate a single cost schedule item.
    /// </summary>
    public class DirectCostScheduleItemCalculationContext : ICalculationContext, IProvideContextForDirectCostScheduleFunctions
    {

        /// <summary>
        /// Each line gets its own action list and range list, so nothing recorded for one item
        /// leaks into another.
        /// </summary>
        public DirectCostScheduleItemCalculationContext(IDirectCostScheduleCalculationContext parentContext, IDirectCostScheduleItemCalculationResult currentLine)
        {
            this.Actions = new List<string>();

            this.ParentContext = parentContext;
            this.CurrentLine = currentLine;

            // Filled while the expression is evaluated, with each range of lines used by range
            // functions; it starts empty.
            this.ReferencedLineNumbers = new List<Range<int>>();
        }

        /// <summary>
        /// Gets or sets the parent context / cost schedule context.
        /// </summary>
        public IDirectCostScheduleCalculationContext ParentContext
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the calculation result for the current cost schedule item.
        /// </summary>
        public IDirectCostScheduleItemCalculationResult CurrentLine
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets or sets the list of referenced line numbers for ranged based functions such as RANGE and AVERAGE.
        /// </summary>
        public List<Range<int>> ReferencedLineNumbers
        {
            get;
            set;
        }


        /// <summary>
        /// Gets the rounded calculation result for the current cost schedule item based on the quantity field for calculation purposes.
        /// </summary>
        public decimal? Result
        {
            get { return CurrentLine.Quantity; }
            set
            {
                //Do not round here (we need all the decimals for the calculation), but do it when adding the formatted result to the result key/value pair list.
                CurrentLine.Quantity = value;
                // The action is recorded before the zero check, so a failed formula still leaves
                // "Set quantity to 0" in Actions and the zero already stored on the line.
                AddAction("quantity", value);

                // A null quantity passes this check, because null == 0 is false for a nullable
                // decimal; only an actual zero throws.
                if (value == 0)
                    throw new ExpertEstimationException("Direct Schedule Formula cannot calculate to a value of 0");
            }
        }

        /// <summary>
        /// Gets the unrounded total to allow for further calculations
        /// </summary>
        public decimal? EstimatedTotal
        {
            get { return this.CurrentLine.EstimatedTotal; }
            set
            {
                this.CurrentLine.EstimatedTotal = value;
                AddAction("estimated total", value);
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the Estimated Rate based on the Rate field for calculation purposes.
        /// </summary>
        public decimal? EstimatedRate
        {
            get
            {
                return this.CurrentLine.EstimatedRate;
            }
            set
            {
                this.CurrentLine.EstimatedRate = value;

                AddAction("estimated rate", value);
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the Anticipated Total based on the current Anticipated Rate  
        /// and the current Variation calculated from the cost schedule item for calculation purposes.
        /// </summary>
        public decimal? AnticipatedTotal
        {
            get
            {
                return this.CurrentLine.AnticipatedTotal;
            }
            set
            {
                this.CurrentLine.AnticipatedTotal = value;

                AddAction("anticipated total", value);
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the Anticipated Rate based on the Anticipated Total recalculated variation values 
        /// for calculation purposes.
        /// </summary>
        public decimal? AnticipatedRate
        {
            get
            {
                return this.CurrentLine.AnticipatedRate;
            }
            set
            {
                this.CurrentLine.AnticipatedRate = value;

                AddAction("anticipated rate", value);
            }
        }

        /// <summary>
        /// Gets set Percentage this line's anticipated rate or total differs from the calculated quantity rate and total based on
        /// the record unit quantity.
        /// </summary>
        public decimal? AnticipatedPercentageDifference
        {
            get
            {
                return this.CurrentLine.AnticipatedPercentageDifference;
            }
            set
            {
                this.CurrentLine.AnticipatedPercentageDifference = value;

                AddAction("anticipated percentage difference", value);
            }
        }

        /// <summary>
        /// Writes the value at full precision; for example 12.3456 becomes "Set quantity to
        /// 12.3456", and null becomes "Set quantity to null".
        /// </summary>
        private void AddAction(string field, decimal? rounded)
        {
            var valueAsText = (rounded == null) ? "null" : rounded.ToString();
            this.Actions.Add("Set {0} to {1}".FormatWith(field, valueAsText));
        }

        /// <summary>
        /// Gets or sets the calculated values for the variable and actions performed to calculate that value, for the item
        /// related to the current calculation line result.
        /// </summary>
        public IList<string> Actions
        {
            get;
            set;
        }

        /// <summary>
        /// Resolves the value of a variable for the current line.
        /// </summary>
        public virtual decimal? Resolve(string variableName)
        {
            // Names are upper-cased first, so "rate" and "RATE" resolve to the same variable and
            // the same ReferencedDefines key.
            variableName = variableName.ToUpper();

            // attempt to find a global
            if (this.ParentContext.Variables.TryGet(variableName, out var globalVariable))
            {
                // Not every variable is a GlobalVariable; when the cast gives null, Description
                // and Reference stay null and Scope falls back to Undefined.
                var globalAsGlobalVariable = globalVariable as GlobalVariable;

                // Usage is recorded on every resolve, including repeats within the same line.
                globalVariable.AddUsage(this.CurrentLine.Id);

                // Only the first lookup of a name on a line is stored, so later resolves of that
                // name leave the saved snapshot unchanged.
                if (!this.CurrentLine.ReferencedDefines.ContainsKey(variableName))
                {
                    this.CurrentLine.ReferencedDefines.Add(variableName, new Calculations.CalculatedEntities.ReferencedDefine()
                    {
                        Name = globalVariable.Name,
                        Value = globalVariable.Value,
                        Description = globalAsGlobalVariable?.Description,
                        Reference = globalAsGlobalVariable?.Reference,
                        Scope = globalAsGlobalVariable?.VariableType ?? Enums.DefinedValueType.None,
                    });
                }
                return globalVariable.Value;
            }

            // no variable found
            return null;
        }
    }
}
