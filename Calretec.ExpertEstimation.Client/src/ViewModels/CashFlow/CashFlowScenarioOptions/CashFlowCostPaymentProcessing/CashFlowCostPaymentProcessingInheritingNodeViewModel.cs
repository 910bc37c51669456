/*
 * Base class for nodes of the cost payment processing tree. Each node holds accrual settings
 * (type, days, reference, period, start date) or inherits them from its parent node. The node with
 * an empty Id is the top node and cannot inherit. Other nodes reach their parent through
 * ParentAccrualViewModel, which UpdateParentAccrualModel links from a map of all nodes by Id
 * before the summary or inheritance texts are read. Each setting's setter writes into the node's
 * AccrualModel and notifies Summary. ValidateDays checks Days against limits that depend on the
 * accrual type and, for Specific accruals, on the period.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowCostPaymentProcessing
{
   public abstract class CashFlowCostPaymentProcessingInheritingNodeViewModel: ValidatedModelBase, IInheritingNodeModel
    {
        /// <summary>
        /// Creates a new AccrualModel from the given one, or a default one when null. The node
        /// reads and writes only this instance.
        /// </summary>
        protected CashFlowCostPaymentProcessingInheritingNodeViewModel(Guid id,
            AccrualModel accrualModel)
        {
            Id = id;
            AccrualModel = accrualModel != null ?  new AccrualModel(accrualModel) : new  AccrualModel();
        }
        public Guid Id { get; }
        public Guid ParentId
        {
            get { return _parentId; }
            set
            {
                if (Equals(_parentId, value))
                {
                    return;
                }
                _parentId = value;
                NotifyOfPropertyChange(() => ParentId); 
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }
                _name = value;
                // Name feeds ChildrenInheritFrom of a node that does not inherit and
                // InheritingFrom of the top node, so those are notified with it. Children that
                // show this name through their parent link get no notice from here.
                NotifyOfPropertyChange(() => ChildrenInheritFrom);
                NotifyOfPropertyChange(() => InheritingFrom);
                NotifyOfPropertyChange(() => IsInheritingLabel);
                NotifyOfPropertyChange(() => Name); 
            }
        }

        public bool ShowIsInheriting
        {
            get { return Id != Guid.Empty; }
        }

        /// <summary>
        /// An inheriting node shows its parent's Summary. That may inherit again, up to the first
        /// node that does not, and at the latest the top node.
        /// </summary>
        public string Summary
        {
            get
            {
                return !IsInheriting
                    ? AccrualModel.ToString()
                    : ParentAccrualViewModel.Summary;
            }
        }

        /// <summary>
        /// The accrual type decides whether ValidateDays applies the Specific rules, the Regular
        /// rules or none.
        /// </summary>
        public AccrualType AccrualType
        {
            get { return AccrualModel.AccrualType; }
            set
            {
                if (Equals(AccrualType, value))
                {
                    return;
                }
                AccrualModel.AccrualType = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => AccrualType);
            }
        }

        /// <summary>
        /// Example: a category that does not inherit, with an inheriting resource under it, gives
        /// the category's Name for both nodes.
        /// </summary>
        public  string ChildrenInheritFrom
        {
            get { return !IsInheriting ? Name : InheritingFrom; }
        }

        public string InheritingFrom
        {
            // For any node except the top one this reads the parent, whether or not this node
            // inherits, so the parent link must already be set.
            get { return Id != Guid.Empty ? ParentAccrualViewModel.ChildrenInheritFrom : Name; }
        }

        public string IsInheritingLabel { get { return $"Inherit from {InheritingFrom}"; } }

        /// <summary>
        /// The top node never reports inheriting. Setting true on it throws, and setting false is
        /// allowed.
        /// </summary>
        public bool IsInheriting
        {
            get
            {
                return Id != Guid.Empty && AccrualModel.IsInheriting;
            }
            set
            {
                if (Id == Guid.Empty && value)
                {
                    throw new ExpertEstimationException("Cannot make All Resources node Inheriting");
                }
                AccrualModel.IsInheriting = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => ChildrenInheritFrom);
                NotifyOfPropertyChange(() => InheritingFrom);
                NotifyOfPropertyChange(() => IsInheritingLabel);
                NotifyOfPropertyChange(() => IsInheriting);
            }
        }

        /// <summary>
        /// Validated by ValidateDays. The allowed range depends on AccrualType and, for a Specific
        /// accrual, on Period.
        /// </summary>
        [CustomValidation(typeof(CashFlowCostPaymentProcessingInheritingNodeViewModel), nameof(ValidateDays))]
        public int Days
        {
            get { return AccrualModel.Days; }
            set
            {
                if (Equals(Days, value))
                {
                    return;
                }                    
                AccrualModel.Days = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => Days); 
            }
        }

        public Enums.AccrualReference Reference
        {
            get { return AccrualModel.Reference; }
            set
            {
                if (Equals(Reference, value))
                {
                    return;
                }
                AccrualModel.Reference = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => Reference);
            }
        }

        /// <summary>
        /// Days is notified too, because its upper limit for a Specific accrual depends on the
        /// period.
        /// </summary>
        public Enums.AccrualPeriod Period
        {
            get { return AccrualModel.Period; }
            set
            {
                if (Equals(Period, value))
                {
                    return;
                }
                AccrualModel.Period = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => Days);
                NotifyOfPropertyChange(() => Period);
            }
        }

        public DateTime? StartDate
        {
            get { return AccrualModel.StartDate; }
            set
            {
                // Nullable.Equals treats two nulls as equal, so clearing an already empty start
                // date raises no notice.
                if (Nullable.Equals(StartDate, value))
                {
                    return;
                }

                AccrualModel.StartDate = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => StartDate);
            }
        }

        /// <summary>
        /// Clears the link for the top node, then sets it to the node whose Id equals ParentId. If
        /// ParentId is not in the map, the previous link stays.
        /// </summary>
        public void UpdateParentAccrualModel(Dictionary<Guid, CashFlowCostPaymentProcessingInheritingNodeViewModel> nodesById)
        {
            if (Id == Guid.Empty)
            {
                ParentAccrualViewModel = null;
            }
            if (nodesById.ContainsKey(ParentId))
            {
                ParentAccrualViewModel = nodesById[ParentId];
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                {
                    return;
                }
                _description = value;
                NotifyOfPropertyChange(() => Description); 
            }
        }

        public decimal? BaseRate
        {
            get { return _baseRate; }
            set
            {
                if (Nullable.Equals(_baseRate, value))
                {
                    return;
                }
                _baseRate = value;
                NotifyOfPropertyChange(() => BaseRate); 
            }
        }

        public decimal? CalculatedRate
        {
            get { return _calculatedRate; }
            set
            {
                if (Nullable.Equals(_calculatedRate, value))
                {
                    return;
                }
                _calculatedRate = value;
                NotifyOfPropertyChange(() => CalculatedRate); 
            }
        }

        public string SubcontractorSupplier
        {
            get { return _subcontractorSupplier; }
            set
            {
                if (string.Equals(_subcontractorSupplier, value, StringComparison.Ordinal))
                {
                    return;
                }
                _subcontractorSupplier = value;
                NotifyOfPropertyChange(() => SubcontractorSupplier); 
            }
        }

        public string Code
        {
            get { return _code; }
            set
            {
                if (string.Equals(_code, value, StringComparison.Ordinal))
                {
                    return;
                }
                _code = value;
                NotifyOfPropertyChange(() => Code); 
            }
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                if (string.Equals(_unit, value, StringComparison.Ordinal))
                {
                    return;
                }
                _unit = value;
                NotifyOfPropertyChange(() => Unit); 
            }
        }


        /// <summary>
        /// Parent node used for inherited texts. It stays null until UpdateParentAccrualModel finds
        /// the parent.
        /// </summary>
        protected CashFlowCostPaymentProcessingInheritingNodeViewModel ParentAccrualViewModel;

        protected AccrualModel AccrualModel;
        public abstract InheritingNodeModelType Type { get; }

        /// <summary>
        /// Reads the node's stored AccrualModel rather than the days argument. Specific and Regular
        /// types each have their own rule, and any other accrual type passes whatever Days holds.
        /// </summary>
        public static ValidationResult ValidateDays(int days, ValidationContext context)
        {
            var model = (CashFlowCostPaymentProcessingInheritingNodeViewModel)context.ObjectInstance;

            if (model.AccrualType == AccrualType.Specific)
            {
                return ValidateSpecificAccrualPeriodDays(model.AccrualModel);
            }

            if (model.AccrualType == AccrualType.Regular)
            {
                return ValidateRegularAccrualPeriodDays(model.AccrualModel);
            }

            return ValidationResult.Success;
        }
        /// <summary>
        /// For a Specific accrual the day must fall within one period: at most 6 for a week, 27 for
        /// a month and 364 for a year, with no upper limit for any other period. Example: with
        /// Month, 27 passes and 28 fails.
        /// </summary>
        private static ValidationResult ValidateSpecificAccrualPeriodDays(AccrualModel model)
        {
            switch (model.Period)
            {
                case AccrualPeriod.Week:
                    if (model.Days > 6)
                    {
                        return new ValidationResult("Days cannot be greater than 6 for a weekly period.");
                    }
                    break;

                case AccrualPeriod.Month:
                    if (model.Days > 27)
                    {
                        return new ValidationResult("Days cannot be greater than 27 for a monthly period.");
                    }
                    break;

                case AccrualPeriod.Year:
                    if (model.Days > 364)
                    {
                        return new ValidationResult("Days cannot be greater than 364 for a yearly period.");
                    }
                    break;

                default:
                    break;
            }

            // This lower bound is checked after the period limits, so it applies to every period,
            // including those with no upper limit. 0 passes and -1 fails.
            if (model.Days < 0)
            {
                return new ValidationResult("Days must be greater than zero.");
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// A Regular accrual needs Days from 1 through 999 inclusive, whatever the period: 0 fails,
        /// 999 passes and 1000 fails.
        /// </summary>
        private static ValidationResult ValidateRegularAccrualPeriodDays(AccrualModel model)
        {
            
            if (model.Days < 1)
            {
                return new ValidationResult("Days must be greater than zero for a regular accrual type.");
            }
            if (model.Days > 999)
            {
                return new ValidationResult("Days must be less than 999 for a regular accrual type.");
            }
            return ValidationResult.Success;
        }
        private Guid _parentId;
        private string _name;
        private string _description;
        private decimal? _baseRate;
        private decimal? _calculatedRate;
        private string _subcontractorSupplier;
        private string _code;
        private string _unit;
    }
}
