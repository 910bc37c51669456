namespace Calretec.ExpertEstimation.Client.Models.CashFlowScenarios
{
    /// <summary>
    /// How many days after they are incurred the costs of a resource (or resource category) are
    /// paid. An inheriting node takes its parent's delay instead.
    /// </summary>
    public class PaymentLagModel
    {
        public PaymentLagModel()
        {
        }

        public PaymentLagModel(PaymentLagModel other)
        {
            IsInheriting = other.IsInheriting;
            CostDelay = other.CostDelay;
        }

        public bool IsInheriting { get; set; }

        public int CostDelay { get; set; }

        /// <summary>
        /// The delay in words, as the tree shows it.
        /// </summary>
        public override string ToString() => $"{CostDelay} day(s)";
    }
}
