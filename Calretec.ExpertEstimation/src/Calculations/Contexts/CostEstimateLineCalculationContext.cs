/*
 * Resolves the names used in one cost estimate line's formula and writes the computed values back
 * into that line's result object, logging each assignment as a text entry in Actions. Plain names
 * go through Resolve, which checks the built-in QTY, ESTQTY and DUR names against the parent
 * context and then the context's variables. Tokens that point at another line, such as LQ with a
 * line number, go through ResolveLineReferences, which reads only earlier lines' results. Each
 * name or token that resolves is recorded once in the line's ReferencedDefines, with the value it
 * had then and a scope describing its source.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System.Collections.Generic;
    using System.Linq;

    using CalculatedEntities;
    using ExpressionLanguage;
    using ExpressionLanguage.Functions;
    using Extensions;
    using Interfaces;
    using Properties;
    using System.Globalization;
    using System;
    using Utils;
    using Enums;

    /// <summary>
    /// Context containing all the state etc. necessary for performing a calculation.
    /// </summary>
    public class CostEstimateLineCalculationContext : ICostEstimateLineCalculationContext
    {
        // Global Variables
        public const string QtyVariable = "QTY";
        /// <summary>
        /// Resolve compares against these upper-case names after upper-casing its input, so "qty"
        /// and "Qty" both match.
        /// </summary>
        public const string EstQtyVariable = "ESTQTY";

        /// <summary>
        /// Token forms with a leading '#'; Resolve does not compare against them, since it matches
        /// only the bare names.
        /// </summary>
        public const string QtyTokenName = "#QTY";
        public const string EstQtyTokenName = "#ESTQTY";

        /// <summary>
        /// Deprecated
        /// </summary>
        public const string DurVariable = "DUR";
        public const string LineQuantityReferenceVariable = "LQ";
        public const string LineProductionReferenceVariable = "LP";
        public const string LineNumberReferenceVariable = "LN";
        public const string LineResourceQuantityReferenceVariable = "LR";

        /// <summary>
        /// Nothing in this class sets this list, so it stays null until a caller assigns it.
        /// </summary>
        public List<Range<int>> ReferencedLineNumbers { get; set; }

        public CostEstimateLineCalculationContext(
            ICostEstimateCalculationContext parentContext,
            ICostEstimateLineCalculationResult line)
        {
            this.ParentContext = parentContext;
            // Starts empty; each setter below appends one entry describing what it set.
            this.Actions = new List<string>();
            this.CurrentLine = line;
        }

        // Deprecated, since #ESTQTY and #QTY should only be available for global defines not per line calculation
        public virtual IEnumerable<string> ReservedVariables
        {
            get
            {
                // Yields QTY then ESTQTY on each enumeration; the static property below yields the
                // same two names.
                yield return QtyVariable;
                yield return EstQtyVariable;
            }
        }

        /// <summary>
        /// Same names as ReservedVariables, but usable without an instance.
        /// </summary>
        public static IEnumerable<string> ReservedVariablesForGlobalDefines
        {
            get
            {
                yield return QtyVariable;
                yield return EstQtyVariable;
            }
        }

        public ICostEstimateCalculationContext ParentContext { get; private set; }

        /// <summary>
        /// Gets or sets the calculated total.
        /// </summary>
        public decimal? Total
        {
            get
            {
                return this.CurrentLine.Total;
            }

            set
            {
                // Every getter and setter here works directly on CurrentLine, so values written
                // here are stored in the line result object itself.
                this.CurrentLine.Total = value;
                this.AddAction("total", value);
            }
        }

        public decimal? ContributionRate
        {
            get
            {
                return this.CurrentLine.ContributionRate;
            }

            set
            {
                this.CurrentLine.ContributionRate = value;
                this.AddAction("contributionRate", value);
            }
        }

        /// <summary>
        /// Gets or sets the calculated result.
        /// </summary>
        public decimal? Result
        {
            get
            {
                // Same value as the CalculatedQuantity getter; the HasValue test passes null
                // through unchanged.
                return this.CurrentLine.CalculatedQuantity.HasValue ? this.CurrentLine.CalculatedQuantity.Value : default(decimal?);
            }

            set
            {
                // A null value is stored as 0, so setting Result never clears the quantity,
                // whereas the CalculatedQuantity setter keeps a null.
                decimal rounded = value.GetValueOrDefault();

                // Only used in normal estimation
                this.CurrentLine.CalculatedQuantity = rounded;
                // Logged as "quantity", while the CalculatedQuantity setter logs "calculated
                // quantity" for the same field.
                this.AddAction("quantity", rounded);
            }
        }

        private void AddAction(string field, decimal? rounded)
        {
            // A null value is written as the text "null"; other values use decimal.ToString and so
            // follow the current culture's number format.
            string displayValue = rounded.HasValue ? rounded.ToString() : "null";
            this.Actions.Add("Set {0} to {1}".FormatWith(field, displayValue));
        }

        /// <summary>
        /// Must be set before any other member is used, because every per-line property and both
        /// resolvers read through it.
        /// </summary>
        protected internal ICostEstimateLineCalculationResult CurrentLine { get; set; }

        /// <summary>
        /// Gets the reference number of the line being evaluated. This property is only set when a formula needs to be evaluated.
        /// </summary>
        public int LineNumber
        {
            get
            {
                return this.CurrentLine.LineNumber;
            }
        }

        public Guid Id
        {
            get
            {
                return this.CurrentLine.Id;
            }
        }

        public ResourceUsage ResourceUsage
        {
            get
            {
                return this.CurrentLine.ResourceUsage;
            }
        }

        public MatrixItemUsage MatrixItemUsage
        {
            get
            {
                return this.CurrentLine.MatrixItemUsage;
            }
        }

        /// <summary>
        /// Returns the line result's own dictionary, the one the resolvers add to, not a copy.
        /// </summary>
        public Dictionary<string, IReferenceDefine> ReferencedDefines
        {
            get
            {
                return this.CurrentLine.ReferencedDefines;
            }
        }

        public Dictionary<Guid, ResourceUsage> ReferencedLinesResourceUsage
        {
            get
            {
                return this.CurrentLine.ReferencedLineResourceUsage;
            }
        }

        public decimal? CalculatedRate
        {
            get
            {
                return this.CurrentLine.ResourceRate;
            }

            set
            {
                this.CurrentLine.ResourceRate = value;
                this.AddAction("resource rate", value);
            }
        }

        public decimal? CalculatedQuantity
        {
            get
            {
                return this.CurrentLine.CalculatedQuantity;
            }

            set
            {
                this.CurrentLine.CalculatedQuantity = value;
                this.AddAction("calculated quantity", value);
            }
        }

        public decimal? CalculatedProduction
        {
            get
            {
                return this.CurrentLine.CalculatedProduction;
            }

            set
            {
                this.CurrentLine.CalculatedProduction = value;
                this.AddAction("calculated production", value);
            }
        }

        public decimal? CalculatedNumber
        {
            get
            {
                return this.CurrentLine.CalculatedNumber;
            }

            set
            {
                this.CurrentLine.CalculatedNumber = value;
                this.AddAction("calculated number", value);
            }
        }

        public IList<string> Actions { get; set; }

        /// <summary>
        /// IFormulaResolver interface implementation.
        /// </summary>
        public virtual decimal? Resolve(string variableName)
        {
            // Upper-cased once here, so the built-in names, the variable lookup and the
            // ReferencedDefines keys all use the upper-case form.
            variableName = variableName.ToUpper();

            // QTY is checked before the variables, so a variable named QTY never takes its place.
            // A null parent quantity is returned as null, but it is recorded as 0.
            if (variableName == QtyVariable)
            {
                // Get the parent quantity.
                var parentQuantity = this.ParentContext.ParentQuantity;

                // Only the first reference is recorded; later ones do not overwrite the stored
                // value.
                if (this.CurrentLine.ReferencedDefines.ContainsKey(QtyVariable) == false)
                {
                    this.CurrentLine.ReferencedDefines.Add(QtyVariable, new ReferencedDefine() { Name = QtyVariable, Value = parentQuantity.GetValueOrDefault(), Scope = DefinedValueType.QuantityReference });
                }

                return parentQuantity;
            }

            // ESTQTY works like QTY but reads the parent's estimated quantity, which is null when
            // the context was built without one.
            if (variableName == EstQtyVariable)
            {
                // Get the Estimated quantity.
                var parentEstimatedQuantity = this.ParentContext.ParentEstimatedQuantity;

                if (this.CurrentLine.ReferencedDefines.ContainsKey(EstQtyVariable) == false)
                {
                    this.CurrentLine.ReferencedDefines.Add(EstQtyVariable, new ReferencedDefine() { Name = EstQtyVariable, Value = parentEstimatedQuantity.GetValueOrDefault(), Scope = DefinedValueType.EstimatedQuantityReference });
                }

                return parentEstimatedQuantity;
            }

            Variable variable;
            // Looked up before the DUR check so that the DUR branch can see whether a local define
            // of the same name exists.
            bool variableFound = this.ParentContext.Variables.TryGet(variableName, out variable);

            if (variableName == DurVariable)
            {
                // Get the parent duration.
                var parentDuration = this.ParentContext.ParentDuration;

                // DUR resolves to the parent duration only when the duration has a value and no
                // LocalDefine named DUR exists. For example, with duration 5 and no such define
                // the result is 5, recorded with DurationReference scope; with a local define DUR
                // = 8 the code falls through and returns 8.
                if (parentDuration.HasValue == true)
                {
                    if (variable == null || variable.VariableType != DefinedValueType.LocalDefine)
                    { // A variable define in the cost estimate line might use the same henceforth the check for null
                        if (this.CurrentLine.ReferencedDefines.ContainsKey(DurVariable) == false)
                        {
                            this.CurrentLine.ReferencedDefines.Add(DurVariable, new ReferencedDefine() { Name = DurVariable, Value = parentDuration.GetValueOrDefault(), Scope = DefinedValueType.DurationReference });
                        }

                        return parentDuration;
                    }
                }
            }

            if (variableFound == true)
            {
                // Registers this line's id on the variable before its value is returned.
                variable.AddUsage(this.CurrentLine.Id);

                // Only add defines that are referenced in a calculation
                if (this.CurrentLine.ReferencedDefines.ContainsKey(variableName) == false)
                {
                    // Name is taken from the variable, not from the upper-cased key. Description,
                    // Reference and Scope come from a GlobalVariable; any other variable gets null
                    // description and reference and LocalDefine scope.
                    this.CurrentLine.ReferencedDefines.Add(variableName, new ReferencedDefine() { Name = variable.Name, Value = variable.Value, Description = (variable as GlobalVariable)?.Description, Reference = (variable as GlobalVariable)?.Reference, Scope = (variable as GlobalVariable)?.VariableType ?? DefinedValueType.LocalDefine });
                }

                return variable.Value;
            }

            // An unknown name yields null and leaves ReferencedDefines unchanged.
            return null; // Could not resolve define, we have defaulted
        }

        /// <summary>
        /// LineNumberReferenceResolver interface implementation.
        /// </summary>
        public virtual decimal? ResolveLineReferences(string variableName, int lineNumber)
        {
            if (lineNumber >= this.CurrentLine.LineNumber)
            {
                throw new EvaluationException(string.Format(Properties.Resources.InvalidLineReferenceVariableFormattedString, variableName, lineNumber));
            }

            // First throws InvalidOperationException when no result has that line number, for
            // example when the numbering has a gap.
            ICostEstimateLineCalculationResult calculatedResult = this.ParentContext.Results.First(l => l.LineNumber == lineNumber);

            // The prefix selects which field of the referenced result is read; the match is
            // case-insensitive.
            switch (variableName.ToUpper())
            {
                case LineQuantityReferenceVariable:
                    // A referenced line with no calculated quantity yields 0.
                    var quantityReferientLine = calculatedResult.CalculatedQuantity.GetValueOrDefault();
                    var lineQuantityToken = LineQuantityReferenceVariable + lineNumber.ToString(CultureInfo.InvariantCulture);

                    if (!CurrentLine.ReferencedDefines.Keys.Contains(lineQuantityToken))
                    {
                        this.CurrentLine.ReferencedDefines.Add(
                            lineQuantityToken,
                            new ReferencedDefine()
                            {
                                Name = lineQuantityToken,
                                Value = quantityReferientLine,
                                Scope = DefinedValueType.LineQuantityReference
                            });
                    }

                    return quantityReferientLine;

                case LineProductionReferenceVariable:
                    // LP is accepted only in Production mode; in any other mode an
                    // ArgumentException is thrown before the result is read.
                    if (ParentContext.EstimateMode != CostEstimateCalculationMode.Production)
                    {
                        throw new ArgumentException(string.Format(Resources.LineReferenceOnlyValidInProductionFormattedString, LineProductionReferenceVariable));
                    }

                    var productionReferientLine = calculatedResult.CalculatedProduction.GetValueOrDefault();
                    var lineProductionToken = LineProductionReferenceVariable + lineNumber.ToString(CultureInfo.InvariantCulture);

                    if (!CurrentLine.ReferencedDefines.Keys.Contains(lineProductionToken))
                    {
                        // Production, number and resource-quantity references are all recorded
                        // with the LineQuantityReference scope, the same as LQ.
                        this.CurrentLine.ReferencedDefines.Add(
                            lineProductionToken,
                            new ReferencedDefine()
                            {
                                Name = lineProductionToken,
                                Value = productionReferientLine,
                                Scope = DefinedValueType.LineQuantityReference
                            });
                    }

                    return productionReferientLine;

                case LineNumberReferenceVariable:
                    // LN and LR are accepted in both Production and Time mode.
                    if (ParentContext.EstimateMode != CostEstimateCalculationMode.Production && ParentContext.EstimateMode != CostEstimateCalculationMode.Time)
                    {
                        throw new ArgumentException(string.Format(Resources.LineReferenceOnlyValidInProductionAndTimeFormattedString, LineNumberReferenceVariable));
                    }

                    var referientLine = calculatedResult.CalculatedNumber.GetValueOrDefault();
                    var lineToken = LineNumberReferenceVariable + lineNumber.ToString(CultureInfo.InvariantCulture);

                    if (!CurrentLine.ReferencedDefines.Keys.Contains(lineToken))
                    {
                        this.CurrentLine.ReferencedDefines.Add(
                            lineToken,
                            new ReferencedDefine()
                            {
                                Name = lineToken,
                                Value = referientLine,
                                Scope = DefinedValueType.LineQuantityReference
                            });
                    }

                    return referientLine;

                case LineResourceQuantityReferenceVariable:
                    if (ParentContext.EstimateMode != CostEstimateCalculationMode.Production && ParentContext.EstimateMode != CostEstimateCalculationMode.Time)
                    {
                        throw new ArgumentException(string.Format(Resources.LineReferenceOnlyValidInProductionAndTimeFormattedString, LineResourceQuantityReferenceVariable));
                    }

                    // A missing resource quantity on the referenced line reads as 0.
                    var resourceQuantityLine = calculatedResult.ResourceQuantity.GetValueOrDefault();
                    var resourceQuantityToken = LineResourceQuantityReferenceVariable + lineNumber.ToString(CultureInfo.InvariantCulture);

                    if (!CurrentLine.ReferencedDefines.Keys.Contains(resourceQuantityToken))
                    {
                        this.CurrentLine.ReferencedDefines.Add(
                            resourceQuantityToken,
                            new ReferencedDefine()
                            {
                                Name = resourceQuantityToken,
                                Value = resourceQuantityLine,
                                Scope = DefinedValueType.LineQuantityReference
                            });
                    }

                    return resourceQuantityLine;

                default:
                    // Any other prefix throws ArgumentException naming the variableName parameter.
                    throw new ArgumentException(string.Format(Properties.Resources.UnknownVariableFormattedString, variableName), "variableName");
            }
        }
    }
}
