namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums
{
    /// <summary>
    /// How a lump sum is spread over the quoted items of a subcontractor: evenly, by quantity, by
    /// each item's quoted total, or by each item's subcontract total.
    /// </summary>
    public enum DistributeLumpSumMethods
    {
        EvenlyProportion,
        QuantityProportion,
        SubcontractorQuotedTotalProportion,
        ProportionBySubcontractTotal
    }
}
