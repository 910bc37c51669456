namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// An option that other options are checked against has changed (e.g. which resource
    /// filters the workflow options use): the options dialog validates its pages again.
    /// </summary>
    public class OptionsValidationRequiredClientMessage : ClientMessageBase
    {
    }
}
