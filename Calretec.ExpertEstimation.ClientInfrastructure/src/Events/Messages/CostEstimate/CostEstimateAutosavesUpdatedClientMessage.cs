/*
 * Adds no members to ClientMessageBase, so receivers can tell it apart only by its type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    public class CostEstimateAutosavesUpdatedClientMessage : ClientMessageBase
    {
    }
}
