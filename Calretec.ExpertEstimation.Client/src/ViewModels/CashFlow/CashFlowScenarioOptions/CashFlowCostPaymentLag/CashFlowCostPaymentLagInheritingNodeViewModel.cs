/*
 * Base class for nodes of the cost payment lag tree, where each node either carries its own cost
 * delay or inherits its parent's settings. The node with an empty Id is the top node and can never
 * inherit. Every other node resolves inheritance through ParentPaymentLagViewModel, which
 * UpdateParentPaymentLagModel must link, using a map of all nodes by Id, before the inheritance
 * texts are read. Summary, InheritingFrom and ChildrenInheritFrom follow that link upward until
 * they reach a node that does not inherit. The setters notify these derived texts so the view
 * stays current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowCostPaymentLag
{
  public abstract class CashFlowCostPaymentLagInheritingNodeViewModel: ValidatedModelBase, IInheritingNodeModel
    {
        /// <summary>
        /// Creates a new PaymentLagModel from the given one, or a default one when null. The node
        /// reads and writes only this instance.
        /// </summary>
        protected CashFlowCostPaymentLagInheritingNodeViewModel(Guid id, PaymentLagModel paymentLagModel)
        {
            Id = id;
            PaymentLagModel = paymentLagModel != null
                ? new PaymentLagModel(paymentLagModel)
                : new PaymentLagModel();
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
                // ChildrenInheritFrom of a node that does not inherit, and InheritingFrom of the
                // top node, show Name, so both are notified with it. Only this node is notified:
                // children that show this name through their parent link get no notice from here.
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
        /// For an inheriting node the text comes from the parent's Summary, which may itself
        /// inherit. The chain stops at the first node that does not inherit, and at the latest at
        /// the top node, whose IsInheriting is always false.
        /// </summary>
        public string Summary
        {
            get
            {
                return !IsInheriting
                    ? PaymentLagModel.ToString()
                    : ParentPaymentLagViewModel.Summary;
            }
        }

        /// <summary>
        /// Name of the node whose settings actually apply to this node's children. Example: a
        /// category that does not inherit, with an inheriting resource under it, gives the
        /// category's Name for both nodes.
        /// </summary>
        public string ChildrenInheritFrom
        {
            get { return !IsInheriting ? Name : InheritingFrom; }
        }

        /// <summary>
        /// For any node except the top one this reads the parent, whether or not this node
        /// inherits, so the parent link must already be set.
        /// </summary>
        public string InheritingFrom
        {
            get { return Id != Guid.Empty ? ParentPaymentLagViewModel.ChildrenInheritFrom : Name; }
        }

        public string IsInheritingLabel { get { return $"Inherit from {InheritingFrom}"; } }

        /// <summary>
        /// The top node never reports inheriting, whatever its model holds. Setting true on it
        /// throws, and setting false is allowed.
        /// </summary>
        public bool IsInheriting
        {
            get
            {
                return Id != Guid.Empty && PaymentLagModel.IsInheriting;
            }
            set
            {
                if (Id == Guid.Empty && value)
                {
                    throw new ExpertEstimationException("Cannot make All Resources node Inheriting");
                }
                PaymentLagModel.IsInheriting = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => ChildrenInheritFrom);
                NotifyOfPropertyChange(() => InheritingFrom);
                NotifyOfPropertyChange(() => IsInheritingLabel);
                NotifyOfPropertyChange(() => IsInheriting);
            }
        }

        [CustomValidation(typeof(CashFlowCostPaymentLagInheritingNodeViewModel), nameof(ValidateCostDelay))]
        public int CostDelay
        {
            get { return PaymentLagModel.CostDelay; }
            set
            {
                if (Equals(CostDelay, value))
                {
                    return;
                }                    
                PaymentLagModel.CostDelay = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => CostDelay); 
            }
        }

        /// <summary>
        /// Clears the link for the top node, then sets it to the node whose Id equals ParentId. If
        /// ParentId is missing from the map, the previous link stays in place.
        /// </summary>
        public void UpdateParentPaymentLagModel(Dictionary<Guid, CashFlowCostPaymentLagInheritingNodeViewModel> nodesById)
        {
            if (Id == Guid.Empty)
            {
                ParentPaymentLagViewModel = null;
            }
            if (nodesById.TryGetValue(ParentId, out var model))
            {
                ParentPaymentLagViewModel = model;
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


        public abstract InheritingNodeModelType Type { get; }

        /// <summary>
        /// Checks the node's stored CostDelay rather than the days argument. Values from -999
        /// through 999 inclusive pass, so 999 passes while 1000 and -1000 fail.
        /// </summary>
        public static ValidationResult ValidateCostDelay(int days, ValidationContext context)
        {
            var model = (CashFlowCostPaymentLagInheritingNodeViewModel)context.ObjectInstance;

            if (model.CostDelay < -999 || model.CostDelay > 999)
            {
                return new ValidationResult("Cost Delay must be greater than -999 days and less than 999 days.");
            }
            return ValidationResult.Success;
        }

        /// <summary>
        /// Parent node used for inherited texts. It stays null until UpdateParentPaymentLagModel
        /// finds the parent.
        /// </summary>
        protected CashFlowCostPaymentLagInheritingNodeViewModel ParentPaymentLagViewModel;
        protected PaymentLagModel PaymentLagModel;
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
