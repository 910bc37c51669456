namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Providers a mechanism to signal a view model might not be fully initialised yet.
	/// </summary>
	public interface IDelayMessageHandling
	{
		/// <summary>
		/// Indicates whether the UI is ready to handle messages published over the <see cref="EventsBroker.IClientEventBroker.PublishClientMessage{T}"/>. 
		/// </summary>
		bool ReadyToHandleMessages { get; }
	}
}
