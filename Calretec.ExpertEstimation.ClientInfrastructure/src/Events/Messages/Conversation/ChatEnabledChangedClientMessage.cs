namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Conversation
{
    /// <summary>
    /// The server's chat setting changed; Enabled is the new state.
    /// </summary>
    public class ChatEnabledChangedClientMessage : ClientMessageBase
    {
        public bool Enabled { get; set; }
    }
}
