using Autofac;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker
{
	/// <summary>
	/// Acts like a wrapper to the <see cref="ClientEventBroker"/> to help track event subscriptions such that some sub controls are given a single instance, for example View controls should share one EventBrokerSubscription manager.
	/// </summary>
	public interface IClientEventBrokerSubscriptionTracker
	{
		/// <summary>
		/// Subscribes the handler and records it against the scope so that ending the scope can
		/// remove every handler it added.
		/// </summary>
		void SubscribeAndTrack(ILifetimeScope scope, IHandle instance);
		void SubscribeAndTrack(ILifetimeScope scope, IHandle[] instances);
		/// <summary>
		/// Removes the subscriptions tracked for this scope; call when the scope is disposed so
		/// handlers of closed views no longer receive events.
		/// </summary>
		void EndScope(ILifetimeScope scope);
		/// <summary>
		/// Unsubscribes only the given handlers and stops tracking them, leaving the rest of the
		/// scope's subscriptions in place.
		/// </summary>
		void UnsubscribeAndUntrack(ILifetimeScope lifetimeReferenceLifetimeScope, IHandle[] handles);
		void UnsubscribeAndUntrack(ILifetimeScope lifetimeReferenceLifetimeScope, IHandle handle);
	}
}
