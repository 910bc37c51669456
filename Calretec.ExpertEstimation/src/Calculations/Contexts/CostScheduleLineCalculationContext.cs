/*
 * Resolves the names in one cost schedule line's formula against the schedule context's variables.
 * It registers each use against the line's id and records the first reference to each name as a
 * DTO in this context's own ReferencedDefines map. Unlike the cost estimate line context, it has
 * no built-in QTY, ESTQTY or DUR names and no line references. Result and Actions are plain
 * properties, and Actions stays null until assigned.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System.Collections.Generic;

    using Calculators;
    using Dtos;
    using WebServices.Shared;
    using ExpressionLanguage.Functions;
    using Enums;
    using System;

    /// <summary>
    ///     Context containing all the state etc. necessary for performing a Cost Schedule calculation.
    /// </summary>
    public class CostScheduleLineCalculationContext : ICalculationContext, IProvideContextForDirectCostScheduleFunctions, ISupportVariablesContext
    {
        public CostScheduleLineCalculationContext(ICostScheduleCalculationContext context, ICostScheduleLineCalculationResult line)
        {
            this.Context = context;
            this.Line = line;

            // This map belongs to the context object, not to the line result, and starts empty for
            // each new context.
            this.ReferencedDefines = new Dictionary<string, ReferencedDefineDto>();
        }

        public ICostScheduleCalculationContext Context { get; set; }

        public ICostScheduleLineCalculationResult Line { get; set; }

        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; set; }

        /// <summary>
        /// Gets or sets the calculated result.
        /// </summary>
        public decimal? Result { get; set; }

        public IList<string> Actions { get; set; }

        /// <summary>
        /// IFormulaResolver interface implementation.
        /// </summary>
        public virtual decimal? Resolve(string variableName)
        {
            // Upper-cased so that lookups and recorded keys do not depend on how the formula
            // spells the name.
            variableName = variableName.ToUpper();

            Variable variable;

            if (this.Context.Variables.TryGet(variableName, out variable) == true)
            {
                variable.AddUsage(this.Line.Id);

                // Only add defines that are referenced in a calculation
                if (this.ReferencedDefines.ContainsKey(variableName) == false)
                {
                    // Scope falls back to LocalDefine when the variable is not a GlobalVariable;
                    // description and reference are then null.
                    this.ReferencedDefines.Add(variableName, new ReferencedDefineDto
                    {
                        Name = variable.Name,
                        Value = variable.Value,

                        Description = (variable as GlobalVariable)?.Description,
                        Reference = (variable as GlobalVariable)?.Reference,

                        Scope = (variable as GlobalVariable)?.VariableType ?? DefinedValueType.LocalDefine
                    });
                }

                return variable.Value;
            }

            // An unknown name returns null and records nothing.
            return null; // Could not resolve define, we have defaulted
        }
    }
}
