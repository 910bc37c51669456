using Calretec.ExpertEstimation.Client.ViewModels.Graphing;
using Calretec.ExpertEstimation.Client.ViewModels.Graphing.GraphProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph
{
    public partial class CashFlowOptionsModel : GraphOptionsModel
    {
        /// <summary>
        /// Every property below repeats one pattern: its own backing field, an equality guard, the
        /// write, then a notification carrying its own name. A new series option should copy all
        /// four parts. Pairing a property with another one's field or name would make two options
        /// share state or refresh the wrong binding.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationMaterial
        {
            get => aege;
            set
            {
                // Assigning the value already held returns early, so re-applying an unchanged
                // option raises no PropertyChanged. The test uses whatever == means for
                // CashFlowGraphPropertyViewModel.
                if (aege == value)
                    return;

                // Null is not rejected here. It is stored and announced like any other change.
                aege = value;
                // The notification comes after the write, so a handler that reads this property in
                // response sees the new option rather than the old one. nameof ties the raised
                // name to the property at compile time, so a rename cannot leave the view
                // listening for a name that is never raised.
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationMaterial));
            }
        }
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationPlant
        {
            get => aegf;
            set
            {
                if (aegf == value)
                    return;

                aegf = value;
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationPlant));
            }
        }
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationSubcontract
        {
            get => aegg;
            set
            {
                if (aegg == value)
                    return;

                aegg = value;
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationSubcontract));
            }
        }
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationOther
        {
            get => aegh;
            set
            {
                if (aegh == value)
                    return;

                aegh = value;
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationOther));
            }
        }
        public CashFlowGraphPropertyViewModel ViewAccruedInclEscalationTotalCost
        {
            get => aegi;
            set
            {
                if (aegi == value)
                    return;

                aegi = value;
                NotifyOfPropertyChange(nameof(ViewAccruedInclEscalationTotalCost));
            }
        }
        /// <summary>
        /// The names from here on differ only slightly (IncurredEscalation against
        /// IncurredInclEscalation). Check that each field and each nameof matches its own property
        /// when editing.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationLabour
        {
            get => aegj;
            set
            {
                if (aegj == value)
                    return;

                aegj = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationLabour));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationMaterial
        {
            get => aegk;
            set
            {
                if (aegk == value)
                    return;

                aegk = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationMaterial));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationPlant
        {
            get => aegl;
            set
            {
                if (aegl == value)
                    return;

                aegl = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationPlant));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationSubcontract
        {
            get => aegm;
            set
            {
                if (aegm == value)
                    return;

                aegm = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationSubcontract));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationOther
        {
            get => aegn;
            set
            {
                if (aegn == value)
                    return;

                aegn = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationOther));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredEscalationTotalCost
        {
            get => aego;
            set
            {
                if (aego == value)
                    return;

                aego = value;
                NotifyOfPropertyChange(nameof(ViewIncurredEscalationTotalCost));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationLabour
        {
            get => aegp;
            set
            {
                if (aegp == value)
                    return;

                aegp = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationLabour));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationMaterial
        {
            get => aegq;
            set
            {
                if (aegq == value)
                    return;

                aegq = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationMaterial));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationPlant
        {
            get => aegr;
            set
            {
                if (aegr == value)
                    return;

                aegr = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationPlant));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationSubcontract
        {
            get => aegs;
            set
            {
                if (aegs == value)
                    return;

                aegs = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationSubcontract));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationOther
        {
            get => aegt;
            set
            {
                if (aegt == value)
                    return;

                aegt = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationOther));
            }
        }
        public CashFlowGraphPropertyViewModel ViewIncurredInclEscalationTotalCost
        {
            get => aegu;
            set
            {
                if (aegu == value)
                    return;

                aegu = value;
                NotifyOfPropertyChange(nameof(ViewIncurredInclEscalationTotalCost));
            }
        }
        /// <summary>
        /// These long names are where a hand-typed property string would most easily drift. nameof
        /// keeps them calvetro.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewTotalCostInclEscalationInclAdvancedDeferredCost
        {
            get => aegv;
            set
            {
                if (aegv == value)
                    return;

                aegv = value;
                NotifyOfPropertyChange(nameof(ViewTotalCostInclEscalationInclAdvancedDeferredCost));
            }
        }
        public CashFlowGraphPropertyViewModel ViewAccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome
        {
            get => aegw;
            set
            {
                if (aegw == value)
                    return;

                aegw = value;
                NotifyOfPropertyChange(nameof(ViewAccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome));
            }
        }
        public CashFlowGraphPropertyViewModel ViewPeriodDeltaInclEscalation
        {
            get => aegx;
            set
            {
                if (aegx == value)
                    return;

                aegx = value;
                NotifyOfPropertyChange(nameof(ViewPeriodDeltaInclEscalation));
            }
        }
        /// <summary>
        /// This differs from ViewPeriodDeltaInclEscalation only by its name suffix. Both keep
        /// separate fields, so toggling one never changes the other.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewPeriodDeltaInclEscalationInclAdvancedDeferredCostIncome
        {
            get => aegy;
            set
            {
                if (aegy == value)
                    return;

                aegy = value;
                NotifyOfPropertyChange(nameof(ViewPeriodDeltaInclEscalationInclAdvancedDeferredCostIncome));
            }
        }
        public CashFlowGraphPropertyViewModel ViewCumulativeTotalInclEscalation
        {
            get => aegz;
            set
            {
                if (aegz == value)
                    return;

                aegz = value;
                NotifyOfPropertyChange(nameof(ViewCumulativeTotalInclEscalation));
            }
        }
        /// <summary>
        /// This is the last option in this part of the class. Any further option added in another
        /// part of the class needs its own field and the same guard-then-notify order.
        /// </summary>
        public CashFlowGraphPropertyViewModel ViewCumulativeTotalInclEscalationInclAdvancedDeferredCostIncome
        {
            get => aeha;
            set
            {
                if (aeha == value)
                    return;

                aeha = value;
                NotifyOfPropertyChange(nameof(ViewCumulativeTotalInclEscalationInclAdvancedDeferredCostIncome));
            }
        }

    }
}
