/*
 * Holds the cash-flow graph's options as bindable properties, one CashFlowGraphPropertyViewModel
 * per cost or income figure, on top of the GraphOptionsModel it extends. Every property follows
 * one pattern: the getter returns its backing field, and the setter ignores a value equal to the
 * current one under ==, and otherwise stores it and then calls NotifyOfPropertyChange with the
 * property's own name. The properties share no state, so they can be set in any order, and each
 * assignment raises at most one notification, for that property alone.
 */
using Calretec.ExpertEstimation.Client.ViewModels.Graphing;
using Calretec.ExpertEstimation.Client.ViewModels.Graphing.GraphProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph
{
    public partial class CashFlowOptionsModel : GraphOptionsModel
    {
        /// <summary>
        /// The first of five accrued-including-escalation entries (Material, Plant, Subcontract,
        /// Other, TotalCost); this group has no Labour member, unlike the two incurred groups
        /// further down.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationMaterial
        {
            get => viewAccruedInclEscalationMaterial;
            set
            {
                // The early return makes reassigning the current value silent, so bindings and
                // change handlers do not run again for a no-op set. Null follows the same rule:
                // null over null returns here, while null over an instance falls through, stores
                // null and notifies.
                if (viewAccruedInclEscalationMaterial == value)
                    return;

                // The field is written before the notification so that a handler reading
                // ViewAccruedInclEscalationMaterial in response already sees the new value;
                // swapping the two lines would hand listeners the old one.
                viewAccruedInclEscalationMaterial = value;
                // nameof yields exactly "ViewAccruedInclEscalationMaterial", so a listener that
                // filters by property name matches this property.
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationMaterial));
            }
        }
        /// <summary>
        /// Only the field and the nameof argument differ from the material entry; both must refer
        /// to this property, or its listeners would never hear of its changes.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationPlant
        {
            get => viewAccruedInclEscalationPlant;
            set
            {
                if (viewAccruedInclEscalationPlant == value)
                    return;

                viewAccruedInclEscalationPlant = value;
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationPlant));
            }
        }
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationSubcontract
        {
            get => viewAccruedInclEscalationSubcontract;
            set
            {
                if (viewAccruedInclEscalationSubcontract == value)
                    return;

                viewAccruedInclEscalationSubcontract = value;
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationSubcontract));
            }
        }
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationOther
        {
            get => viewAccruedInclEscalationOther;
            set
            {
                if (viewAccruedInclEscalationOther == value)
                    return;

                viewAccruedInclEscalationOther = value;
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationOther));
            }
        }
        /// <summary>
        /// TotalCost closes the accrued group; it is stored independently of the four category
        /// entries above, and nothing here derives it from them or updates them when it changes.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationTotalCost
        {
            get => viewAccruedInclEscalationTotalCost;
            set
            {
                if (viewAccruedInclEscalationTotalCost == value)
                    return;

                viewAccruedInclEscalationTotalCost = value;
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationTotalCost));
            }
        }
        /// <summary>
        /// Starts the incurred-escalation group, which, unlike the accrued group, includes Labour:
        /// Labour, Material, Plant, Subcontract, Other, TotalCost.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationLabour
        {
            get => viewIncurredEscalationLabour;
            set
            {
                if (viewIncurredEscalationLabour == value)
                    return;

                viewIncurredEscalationLabour = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationLabour));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationMaterial
        {
            get => viewIncurredEscalationMaterial;
            set
            {
                if (viewIncurredEscalationMaterial == value)
                    return;

                viewIncurredEscalationMaterial = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationMaterial));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationPlant
        {
            get => viewIncurredEscalationPlant;
            set
            {
                // Equality here is whatever == means for CashFlowGraphPropertyViewModel, so a
                // distinct instance that compares unequal triggers a notification, whatever it
                // holds.
                if (viewIncurredEscalationPlant == value)
                    return;

                viewIncurredEscalationPlant = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationPlant));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationSubcontract
        {
            get => viewIncurredEscalationSubcontract;
            set
            {
                if (viewIncurredEscalationSubcontract == value)
                    return;

                viewIncurredEscalationSubcontract = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationSubcontract));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationOther
        {
            get => viewIncurredEscalationOther;
            set
            {
                if (viewIncurredEscalationOther == value)
                    return;

                viewIncurredEscalationOther = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationOther));
            }
        }
        /// <summary>
        /// Adding an entry in this pattern takes matching edits to the backing field, the getter
        /// and setter, and the nameof argument; the guard must compare the same field that is
        /// assigned.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationTotalCost
        {
            get => viewIncurredEscalationTotalCost;
            set
            {
                if (viewIncurredEscalationTotalCost == value)
                    return;

                viewIncurredEscalationTotalCost = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationTotalCost));
            }
        }
        /// <summary>
        /// The incurred-including-escalation group repeats the incurred-escalation group member for
        /// member, with the same six categories in the same order.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationLabour
        {
            get => viewIncurredInclEscalationLabour;
            set
            {
                if (viewIncurredInclEscalationLabour == value)
                    return;

                viewIncurredInclEscalationLabour = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationLabour));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationMaterial
        {
            get => viewIncurredInclEscalationMaterial;
            set
            {
                if (viewIncurredInclEscalationMaterial == value)
                    return;

                viewIncurredInclEscalationMaterial = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationMaterial));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationPlant
        {
            get => viewIncurredInclEscalationPlant;
            set
            {
                // Repeated sets of the same instance, for example a two-way binding writing back
                // what it just read, stop here and raise nothing.
                if (viewIncurredInclEscalationPlant == value)
                    return;

                viewIncurredInclEscalationPlant = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationPlant));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationSubcontract
        {
            get => viewIncurredInclEscalationSubcontract;
            set
            {
                if (viewIncurredInclEscalationSubcontract == value)
                    return;

                viewIncurredInclEscalationSubcontract = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationSubcontract));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationOther
        {
            get => viewIncurredInclEscalationOther;
            set
            {
                if (viewIncurredInclEscalationOther == value)
                    return;

                viewIncurredInclEscalationOther = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationOther));
            }
        }
        /// <summary>
        /// Last of the incurred-including-escalation group; the properties that follow are single
        /// entries, not per-category sets.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationTotalCost
        {
            get => viewIncurredInclEscalationTotalCost;
            set
            {
                if (viewIncurredInclEscalationTotalCost == value)
                    return;

                viewIncurredInclEscalationTotalCost = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationTotalCost));
            }
        }
        /// <summary>
        /// These long names are where a hand-typed property string would most easily drift. nameof
        /// keeps them calvetro.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewTotalCostInclEscalationInclAdvancedDeferredCost
        {
            get => viewTotalCostInclEscalationInclAdvancedDeferredCost;
            set
            {
                // Apart from this equality check the setter does no validation, so any instance,
                // including null, is accepted and announced.
                if (viewTotalCostInclEscalationInclAdvancedDeferredCost == value)
                    return;

                viewTotalCostInclEscalationInclAdvancedDeferredCost = value;
                NotifyOfPropertyChange(nameof(ViewTotalCostInclEscalationInclAdvancedDeferredCost));
            }
        }
        /// <summary>
        /// Its field is separate from the total-cost entry above; setting one never changes or
        /// notifies the other.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewAccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome
        {
            get => viewAccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome;
            set
            {
                if (viewAccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome == value)
                    return;

                viewAccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome = value;
                NotifyOfPropertyChange(nameof(ViewAccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome));
            }
        }
        /// <summary>
        /// The period-delta and cumulative entries come in pairs: one including escalation only,
        /// and one that also includes advanced and deferred cost and income, each pair member with
        /// its own field and notification.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewPeriodDeltaInclEscalation
        {
            get => viewPeriodDeltaInclEscalation;
            set
            {
                if (viewPeriodDeltaInclEscalation == value)
                    return;

                viewPeriodDeltaInclEscalation = value;
                NotifyOfPropertyChange(nameof(ViewPeriodDeltaInclEscalation));
            }
        }
        public CashFlowGraphPropertyViewModel ViewPeriodDeltaInclEscalationInclAdvancedDeferredCostIncome
        {
            get => viewPeriodDeltaInclEscalationInclAdvancedDeferredCostIncome;
            set
            {
                // The guard uses the same long field name as the assignment below; if either were
                // pointed at a sibling field, the check and the store would disagree.
                if (viewPeriodDeltaInclEscalationInclAdvancedDeferredCostIncome == value)
                    return;

                viewPeriodDeltaInclEscalationInclAdvancedDeferredCostIncome = value;
                NotifyOfPropertyChange(nameof(ViewPeriodDeltaInclEscalationInclAdvancedDeferredCostIncome));
            }
        }
        public CashFlowGraphPropertyViewModel ViewCumulativeTotalInclEscalation
        {
            get => viewCumulativeTotalInclEscalation;
            set
            {
                // Setting the cumulative total does not touch the period-delta entries, so a view
                // showing both must be given each value separately.
                if (viewCumulativeTotalInclEscalation == value)
                    return;

                viewCumulativeTotalInclEscalation = value;
                NotifyOfPropertyChange(nameof(ViewCumulativeTotalInclEscalation));
            }
        }
        public CashFlowGraphPropertyViewModel ViewCumulativeTotalInclEscalationInclAdvancedDeferredCostIncome
        {
            get => viewCumulativeTotalInclEscalationInclAdvancedDeferredCostIncome;
            set
            {
                if (viewCumulativeTotalInclEscalationInclAdvancedDeferredCostIncome == value)
                    return;

                viewCumulativeTotalInclEscalationInclAdvancedDeferredCostIncome = value;
                // The notification is the final statement, so the stored value and the announced
                // change always match when listeners run.
                NotifyOfPropertyChange(nameof(ViewCumulativeTotalInclEscalationInclAdvancedDeferredCostIncome));
            }
        }

    }
}
