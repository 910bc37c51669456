namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message sent when analysis entry column usage changed.
    /// </summary>
    public class SubcontractorComparisonItemUsageUpdatedClientMessage : ClientMessageBase
    {
    }
}
