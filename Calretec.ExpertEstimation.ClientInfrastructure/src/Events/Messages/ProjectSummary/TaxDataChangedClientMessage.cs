/*
 * Carries tax settings: a name, a decimal rate and a flag for whether provisional sums include
 * tax, all publicly settable.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class TaxDataChangedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Assignment order does not matter here, since each argument goes straight to its own
        /// property without range or null checks.
        /// </summary>
        public TaxDataChangedClientMessage(string taxName, decimal taxRate, bool provisionalSumValuesAreInclusiveOfTax)
        {
            ProvisionalSumValuesAreInclusiveOfTax = provisionalSumValuesAreInclusiveOfTax;
            TaxName = taxName;
            TaxRate = taxRate;
        }

        public bool ProvisionalSumValuesAreInclusiveOfTax { get; set; }
        public string TaxName { get; set; }
        public decimal TaxRate { get; set; }
    }
}
