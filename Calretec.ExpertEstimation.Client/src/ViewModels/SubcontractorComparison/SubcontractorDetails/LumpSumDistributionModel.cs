namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails
{
    /// <summary>
    /// A quoted item a lump sum is spread over: its quoted quantity, and its quoted total that the
    /// distribution sets or adds to.
    /// </summary>
    public class LumpSumDistributionModel
    {
        public decimal? QuotedQuantity { get; set; }

        public decimal? QuotedTotal { get; set; }
    }
}
