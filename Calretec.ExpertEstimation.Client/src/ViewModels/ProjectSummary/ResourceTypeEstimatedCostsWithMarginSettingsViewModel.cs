/*
 * Holds the project-summary figures for one resource type so that a view can bind to them: the
 * type and its display label, references to its estimated-cost and margin-setting objects, six
 * margin amounts split into direct and overhead groups, and five flags that mark which margin
 * percentage is being edited. Nothing is calculated here, since callers assign every value. Each
 * setter returns early when the value is unchanged and otherwise announces only its own property,
 * except ResourceType, which also announces its derived label.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectSummary
{
    /// <summary>
    /// Unlike the category row model, this one has no validation base and no lock scope, only
    /// change notification.
    /// </summary>
    public class ResourceTypeEstimatedCostsWithMarginSettingsViewModel : PropertyChangedBaseEx
    {
        private ResourceType _resourceType;
        private IResourceTypeEstimatedCosts _estimatedCosts;
        private IResourceTypeMarginSettings _marginSettings;
        private decimal _directTotalMarginWithoutSellRates;
        private decimal _directTotalEscalationMarginWithoutSellRates;
        private decimal _directSpecificMargin;
        private decimal _overheadTotalMarginWithoutSellRates;
        private decimal _overheadTotalEscalationMarginWithoutSellRates;
        private decimal _overheadSpecificMargin;
        private bool _isEditingDirectCostMarginPercentage;
        private bool _isEditingOverheadCostMarginPercentage;
        private bool _isEditingRiskOpportunitiesMarginPercentage;
        private bool _isEditingPremarginAdjustmentsMarginPercentage;
        private bool _isEditingPreadjustmentsMarginPercentage;

        public ResourceType ResourceType
        {
            get { return _resourceType; }
            set
            {
                if (Equals(_resourceType, value)) return;
                _resourceType = value;
                // ResourceTypeLabel has no backing field and is computed from ResourceType, so it
                // must be announced whenever the type changes.
                NotifyOfPropertyChange(nameof(ResourceTypeLabel));
                NotifyOfPropertyChange(nameof(ResourceType));
            }
        }

        public string ResourceTypeLabel
        {
            get
            {
                // The Other member gets a fixed title from the client constants; every other
                // member shows its enum name, so renaming an enum member changes the visible
                // label.
                if (ResourceType == ResourceType.Other)
                {
                    return ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle;
                }

                return ResourceType.ToString();
            }
        }

        public IResourceTypeEstimatedCosts EstimatedCosts
        {
            get { return _estimatedCosts; }
            set
            {
                // This uses reference equality, so reassigning the same instance raises nothing
                // even if its contents have changed, while a different instance with equal
                // contents still raises a notification.
                if (ReferenceEquals(_estimatedCosts, value)) return;
                _estimatedCosts = value;
                NotifyOfPropertyChange(nameof(EstimatedCosts));
            }
        }

        public IResourceTypeMarginSettings MarginSettings
        {
            get { return _marginSettings; }
            set
            {
                // The same reference rule applies here as for EstimatedCosts.
                if (ReferenceEquals(_marginSettings, value)) return;
                _marginSettings = value;
                NotifyOfPropertyChange(nameof(MarginSettings));
            }
        }

        /// <summary>
        /// These six amounts are stored values, not derived from EstimatedCosts or MarginSettings
        /// in this class, so they change only when a caller assigns them.
        /// </summary>
        public decimal DirectTotalMarginWithoutSellRates
        {
            get { return _directTotalMarginWithoutSellRates; }
            set
            {
                // Decimal equality compares numeric value, so assigning 1.00 over 1.0 is treated
                // as no change and raises nothing.
                if (Equals(_directTotalMarginWithoutSellRates, value)) return;
                _directTotalMarginWithoutSellRates = value;
                NotifyOfPropertyChange(nameof(DirectTotalMarginWithoutSellRates));
            }
        }

        public decimal DirectTotalEscalationMarginWithoutSellRates
        {
            get { return _directTotalEscalationMarginWithoutSellRates; }
            set
            {
                if (Equals(_directTotalEscalationMarginWithoutSellRates, value)) return;
                _directTotalEscalationMarginWithoutSellRates = value;
                NotifyOfPropertyChange(nameof(DirectTotalEscalationMarginWithoutSellRates));
            }
        }

        public decimal DirectSpecificMargin
        {
            get { return _directSpecificMargin; }
            set
            {
                if (Equals(_directSpecificMargin, value)) return;
                _directSpecificMargin = value;
                NotifyOfPropertyChange(nameof(DirectSpecificMargin));
            }
        }

        public decimal OverheadTotalMarginWithoutSellRates
        {
            get { return _overheadTotalMarginWithoutSellRates; }
            set
            {
                if (Equals(_overheadTotalMarginWithoutSellRates, value)) return;
                _overheadTotalMarginWithoutSellRates = value;
                NotifyOfPropertyChange(nameof(OverheadTotalMarginWithoutSellRates));
            }
        }

        public decimal OverheadTotalEscalationMarginWithoutSellRates
        {
            get { return _overheadTotalEscalationMarginWithoutSellRates; }
            set
            {
                if (Equals(_overheadTotalEscalationMarginWithoutSellRates, value)) return;
                _overheadTotalEscalationMarginWithoutSellRates = value;
                NotifyOfPropertyChange(nameof(OverheadTotalEscalationMarginWithoutSellRates));
            }
        }

        public decimal OverheadSpecificMargin
        {
            get { return _overheadSpecificMargin; }
            set
            {
                if (Equals(_overheadSpecificMargin, value)) return;
                _overheadSpecificMargin = value;
                NotifyOfPropertyChange(nameof(OverheadSpecificMargin));
            }
        }

        /// <summary>
        /// The five editing flags are independent, and nothing here stops more than one being true
        /// at the same time.
        /// </summary>
        public bool IsEditingDirectCostMarginPercentage
        {
            get { return _isEditingDirectCostMarginPercentage; }
            set
            {
                if (Equals(_isEditingDirectCostMarginPercentage, value)) return;
                _isEditingDirectCostMarginPercentage = value;
                NotifyOfPropertyChange(nameof(IsEditingDirectCostMarginPercentage));
            }
        }

        public bool IsEditingOverheadCostMarginPercentage
        {
            get { return _isEditingOverheadCostMarginPercentage; }
            set
            {
                if (Equals(_isEditingOverheadCostMarginPercentage, value)) return;
                _isEditingOverheadCostMarginPercentage = value;
                NotifyOfPropertyChange(nameof(IsEditingOverheadCostMarginPercentage));
            }
        }

        public bool IsEditingRiskOpportunitiesMarginPercentage
        {
            get { return _isEditingRiskOpportunitiesMarginPercentage; }
            set
            {
                if (Equals(_isEditingRiskOpportunitiesMarginPercentage, value)) return;
                _isEditingRiskOpportunitiesMarginPercentage = value;
                NotifyOfPropertyChange(nameof(IsEditingRiskOpportunitiesMarginPercentage));
            }
        }

        public bool IsEditingPremarginAdjustmentsMarginPercentage
        {
            get { return _isEditingPremarginAdjustmentsMarginPercentage; }
            set
            {
                if (Equals(_isEditingPremarginAdjustmentsMarginPercentage, value)) return;
                _isEditingPremarginAdjustmentsMarginPercentage = value;
                NotifyOfPropertyChange(nameof(IsEditingPremarginAdjustmentsMarginPercentage));
            }
        }

        public bool IsEditingPreadjustmentsMarginPercentage
        {
            get { return _isEditingPreadjustmentsMarginPercentage; }
            set
            {
                if (Equals(_isEditingPreadjustmentsMarginPercentage, value)) return;
                _isEditingPreadjustmentsMarginPercentage = value;
                NotifyOfPropertyChange(nameof(IsEditingPreadjustmentsMarginPercentage));
            }
        }
    }
}
