/*
 * Exposes a single overhead cost schedule line to formula evaluation. Each setter writes a value
 * straight onto the line's calculation result and records a readable entry in Actions. Resolve
 * looks variables up in the parent context, records that this line used them and stores the first
 * value seen in the line's ReferencedDefines.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts;
public class OverheadCostScheduleItemCalculationContext : ICalculationContext, IProvideContextForOverheadCostScheduleFunctions
{
    public OverheadCostScheduleItemCalculationContext(IOverheadCostScheduleCalculationContext parentContext, IOverheadCostScheduleItemCalculationResult currentLine)
    {
        // Actions is a fresh list for each line, unlike ParentContext.Actions, which belongs to
        // the whole schedule.
        Actions = new List<string>();
        ParentContext = parentContext;
        CurrentLine = currentLine;
    }

    public IOverheadCostScheduleCalculationContext ParentContext { get; set; }
    public IOverheadCostScheduleItemCalculationResult CurrentLine { get; protected set; }

    /// <summary>
    /// Not set by the constructor, so it stays null until a caller assigns it.
    /// </summary>
    public List<Range<int>> ReferencedLineNumbers { get; set; }

    public decimal? Result
    {
        get => CurrentLine.Quantity; set
        {
            // The quantity is stored and logged before the zero check, so a result of 0 is already
            // on the line and in Actions when the exception is thrown.
            CurrentLine.Quantity = value;
            AddAction("quantity", value);

            // While we don't normally throw errors, we don't want Overhead to calculate a value of 0
            switch (value)
            {
                case 0:
                    throw new ExpertEstimationException("Overhead Schedule Formula cannot calculate to a value of 0");
            }
        }
    }

    public decimal? EstimatedTotal { get => CurrentLine.EstimatedTotal; set { CurrentLine.EstimatedTotal = value; AddAction("estimated total", value); } }
    public decimal? EstimatedRate { get => CurrentLine.EstimatedRate; set { CurrentLine.EstimatedRate = value; AddAction("estimated rate", value); } }
    public decimal? AnticipatedTotal { get => CurrentLine.AnticipatedTotal; set { CurrentLine.AnticipatedTotal = value; AddAction("anticipated total", value); } }
    public decimal? AnticipatedRate { get => CurrentLine.AnticipatedRate; set { CurrentLine.AnticipatedRate = value; AddAction("anticipated rate", value); } }
    public decimal? AnticipatedPercentageDifference { get => CurrentLine.AnticipatedPercentageDifference; set { CurrentLine.AnticipatedPercentageDifference = value; AddAction("anticipated percentage difference", value); } }

    /// <summary>
    /// A value of 12.5 set as the quantity gives "Set quantity to 12.5", and a null value gives
    /// "Set quantity to null".
    /// </summary>
    private void AddAction(string field, decimal? rounded)
    {
        var r = rounded.HasValue ? rounded.ToString() : "null";
        Actions.Add("Set {0} to {1}".FormatWith(field, r));
    }

    public IList<string> Actions { get; set; }

    public virtual decimal? Resolve(string variableName)
    {
        // Names are upper-cased before lookup, so "rate" and "RATE" resolve to the same variable
        // and share one ReferencedDefines key.
        variableName = variableName.ToUpper();
        if (ParentContext.Variables.TryGet(variableName, out var variable))
        {
            var globalVariable = (variable as GlobalVariable);

            variable.AddUsage(CurrentLine.Id);

            // Only the first reference is stored; later lookups of the same name still record
            // usage but leave the stored entry unchanged.
            if (!CurrentLine.ReferencedDefines.ContainsKey(variableName))
            {
                CurrentLine.ReferencedDefines.Add(variableName, new ReferencedDefine
                {
                    Name = variable.Name, Value = variable.Value, Description = globalVariable?.Description, Reference = globalVariable?.Reference, Scope = globalVariable?.VariableType ?? DefinedValueType.GlobalDefine
                });
            }

            return variable.Value;
        }

        // An unknown name gives null and leaves neither a usage record nor a ReferencedDefines
        // entry.
        return null;
    }
}
