using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    /// <summary>
    /// Calculation context containing all required info to calculate a single cost schedule item.
    /// </summary>
    public class DirectCostScheduleItemSpreadCalculationContext : ICalculationContext, IProvideContextForDirectCostScheduleSpreadFunctions
    {
        /// <summary>
        /// A parameterless constructor with no set-up; Actions and CurrentLineSpreadResult stay
        /// null, so the setters below would fail until they are set.
        /// </summary>
        protected internal DirectCostScheduleItemSpreadCalculationContext()
        { }

        public DirectCostScheduleItemSpreadCalculationContext(
            IDirectCostScheduleSpreadCalculationContext parentContext,
            IDirectCostScheduleItemCalculationResult directCostScheduleItemCalculationResult,
            IDirectCostScheduleItemSpreadResult currentLineSpreadResult)
        {
            this.Actions = new List<string>();

            this.ParentContext = parentContext;
            this.CurrentLineDirectCalculationResult = directCostScheduleItemCalculationResult;
            this.CurrentLineSpreadResult = currentLineSpreadResult;
        }

        /// <summary>
        /// Gets or sets the parent context / cost schedule context.
        /// </summary>
        public IDirectCostScheduleSpreadCalculationContext ParentContext
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the Result of the calculation of the current cost schedule item
        /// </summary>
        public IDirectCostScheduleItemCalculationResult CurrentLineDirectCalculationResult
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the calculation result for the spread of the current cost schedule item.
        /// </summary>
        public virtual IDirectCostScheduleItemSpreadResult CurrentLineSpreadResult
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the rounded calculation result for the current spread item in terms of the spread quantity field for calculation purposes.
        /// </summary>
        public decimal? Result
        {
            // Result and SellTotal read and write the same field, so setting either one overwrites
            // the other.
            get { return this.CurrentLineSpreadResult.SellTotal; }
            set
            {
                this.CurrentLineSpreadResult.SellTotal = value;

                AddAction("sell total", value);
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the current spread item in terms of the spread selling total field for calculation purposes.
        /// </summary>
        public decimal? SellTotal
        {
            get { return this.CurrentLineSpreadResult.SellTotal; }
            set
            {
                CurrentLineSpreadResult.SellTotal = value;

                AddAction("sell total", value);
            }
        }


        /// <summary>
        /// Gets the rounded calculation result for the selling total of the current 
        /// spread item in terms of the spread quantity field and the tax applied for this item/sell rate calculation purposes.
        /// </summary>
        public decimal? SellTotalIncludingTax
        {
            get { return this.CurrentLineSpreadResult.SellTotalIncludingTax; }
            set
            {
                CurrentLineSpreadResult.SellTotalIncludingTax = value;

                AddAction("sell total including tax", value);
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the amount of tax
        /// </summary>
        public decimal? TaxAmount
        {
            get { return this.CurrentLineSpreadResult.TaxAmount; }
            set
            {
                this.CurrentLineSpreadResult.TaxAmount = value;
                AddAction("tax amount", value);
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the current spread item in terms of the spread rate field for calculation purposes.
        /// </summary>
        public decimal? SellRate
        {
            get
            {
                return this.CurrentLineSpreadResult.SellRate;
            }
            set
            {
                this.CurrentLineSpreadResult.SellRate = value;

                AddAction("sell rate", value);
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the current spread item in terms of the spread rate field and the tax applied for
        /// this item/sell rate calculation
        /// </summary>
        public decimal? SellRateIncludingTax
        {
            get
            {
                return this.CurrentLineSpreadResult.SellRateIncludingTax;
            }
            set
            {
                this.CurrentLineSpreadResult.SellRateIncludingTax = value;

                AddAction("sell rate including tax", value);
            }
        }
    
        /// <summary>
        /// Gets the rounded calculation results for the value of the current spread item that was not reclaimed for use by the lower level
        /// resources in terms of each type of resource that calculation purposes..
        /// </summary>
        public IDictionary<ResourceType, decimal> HiddenItemSpread
        {
            get
            {
                // The getter gives the total per resource type, while the setter replaces only the
                // regular spread part, so a value set here can differ from the value read back.
                return this.CurrentLineSpreadResult.HiddenItemSpread.TotalValuePerResourceType;
            }
            set
            {
                // Hidden, overhead, risk, margin and adjustment spreads all follow the same rule:
                // reading gives TotalValuePerResourceType, writing sets RegularSpreadValue.
                this.CurrentLineSpreadResult.HiddenItemSpread.RegularSpreadValue = value;
            }
        }

        /// <summary>
        /// Gets the rounded calculation results for the overhead value of the current spread item that was not reclaimed for use 
        /// by the lower level resources in terms of each type of resource for calculation purposes..
        /// </summary>
        public IDictionary<ResourceType, decimal> OverheadSpread
        {
            get
            {
                return this.CurrentLineSpreadResult.OverheadSpread.TotalValuePerResourceType;
            }
            set
            {
                this.CurrentLineSpreadResult.OverheadSpread.RegularSpreadValue = value;
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the risk and opportunity value of the current spread 
        /// item that was not reclaimed for use by the lower level resources for calculation purposes.
        /// </summary>
        public IDictionary<ResourceType, decimal> RiskAndOpportunitySpread
        {
            get
            {
                return this.CurrentLineSpreadResult.RiskAndOpportunitySpread.TotalValuePerResourceType;
            }
            set
            {
                this.CurrentLineSpreadResult.RiskAndOpportunitySpread.RegularSpreadValue = value;
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the pre margin adj value of the current spread item that was not 
        /// reclaimed for use by the lower level resources for calculation purposes.
        /// </summary>
        public IDictionary<ResourceType, decimal> PreMarginAdjustmentSpread
        {
            get
            {
                return this.CurrentLineSpreadResult.PreMarginAdjustmentSpread.TotalValuePerResourceType;
            }
            set
            {
                this.CurrentLineSpreadResult.PreMarginAdjustmentSpread.RegularSpreadValue = value;
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the margin value of the current spread item that was not 
        /// reclaimed for use by the lower level resources for calculation purposes.
        /// </summary>
        public IDictionary<ResourceType, decimal> MarginSpread
        {
            get
            {
                return this.CurrentLineSpreadResult.MarginSpread.TotalValuePerResourceType;
            }
            set
            {
                this.CurrentLineSpreadResult.MarginSpread.RegularSpreadValue = value;
            }
        }

        /// <summary>
        /// Gets the rounded calculation result for the post margin adj value of the current spread item that was not 
        /// reclaimed for use by the lower level resources for calculation purposes.
        /// </summary>
        public IDictionary<ResourceType, decimal> PostMarginAdjustmentSpread
        {
            get
            {
                return this.CurrentLineSpreadResult.PostMarginAdjustmentSpread.TotalValuePerResourceType;
            }
            set
            {
                this.CurrentLineSpreadResult.PostMarginAdjustmentSpread.RegularSpreadValue = value;
            }
        }

        /// <summary>
        /// Gets the rounded calculation results for the unit quantity value of the current spread item that was not reclaimed for use 
        /// per a unit quantity by the lower level resources in terms of each type of resource for calculation purposes.
        /// </summary>
        public IDictionary<ResourceType, IDictionary<string, decimal>> UnitQuantitiesFromSpreadPerResourceType
        {
            get
            {
                // The dictionary is passed through by reference, so changing the returned map
                // changes the spread result directly.
                return this.CurrentLineSpreadResult.UnitQuantitiesFromSpreadPerResourceType;
            }
            set
            {
                this.CurrentLineSpreadResult.UnitQuantitiesFromSpreadPerResourceType = value;
            }
        }

        /// <summary>
        /// Gets the rounded calculation results for the carbon factor quantity value of the current spread item that was not reclaimed for use 
        /// per a carbon factor quantity by the lower level resources in terms of each type of resource for calculation purposes.
        /// </summary>
        public IDictionary<ResourceType, IDictionary<Guid, decimal>> CarbonFactorQuantitiesFromSpreadPerResourceType
        {
            get
            {
                return this.CurrentLineSpreadResult.CarbonFactorQuantitiesFromSpreadPerResourceType;
            }

            set
            {
                this.CurrentLineSpreadResult.CarbonFactorQuantitiesFromSpreadPerResourceType = value;
            }
        }

        /// <summary>
        /// Gets or sets the effective markup.
        /// </summary>
        public decimal? EffectiveMarkup
        {
            get
            {
                return this.CurrentLineSpreadResult.EffectiveMarkup;
            }

            set
            {
                this.CurrentLineSpreadResult.EffectiveMarkup = value;
                // The action label is "sell rate", the same as SellRate uses, so the log alone
                // cannot tell a markup change from a rate change.
                AddAction("sell rate", value);
            }
        }

        /// <summary>
        /// Same format as the item context: field name plus the unrounded value, or "null".
        /// </summary>
        private void AddAction(string field, decimal? rounded)
        {
            var valueAsText = (rounded == null) ? "null" : rounded.ToString();
            this.Actions.Add("Set {0} to {1}".FormatWith(field, valueAsText));
        }

        /// <summary>
        /// Gets the action descriptions for the actions performed during this calculation.
        /// </summary>
        public IList<string> Actions
        {
            get;
            set;
        }

        /// <summary>
        /// Looks up names without case but records no usage or referenced defines, unlike the item
        /// context.
        /// </summary>
        public decimal? Resolve(string variableName)
        {
            variableName = variableName.ToUpper();

            // attempt to find a global
            if (this.ParentContext.Variables.TryGet(variableName, out var globalVariable))
            {
                // Unknown names fall through to null.
                return globalVariable.Value;
            }

            // no variable found
            return null;
        }
    }
}
