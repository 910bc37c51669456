using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
	/// <summary>
	/// Used only for activating a floating tool window that is already created.
	/// </summary>
	public interface IMatchActivationContext
	{
		 /// <summary>
		 /// Returns true when this existing window already serves the given context, so it is
		 /// reused rather than another opened.
		 /// </summary>
		 bool MatchesActivationContext(IActivationContext activationContext);
	}
	
}
