/*
 * Signals a change in the template count; the class declares no members.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars
{
    public class ResourceCalculationTemplateCountChangedClientMessage : ClientMessageBase
    {
    }
}
