using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers
{
	/// <summary>
	/// Defines the base rules and structure for managing client request tokens, which are used to echo requests so they can be properly correlated with the result, specifically used with long running UI invoked requests. 
	/// </summary>
	public interface IClientRequestTokenManager
	{
		/// <summary>
		/// Initialises the session token.
		/// </summary>
		/// <returns></returns>
		Guid InitialiseToken();
	}
}
