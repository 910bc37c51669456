/*
 * Abstract scoped base adding an IsValid result; it starts false until a responder sets it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public abstract class DataValidationRequestBase : ScopedClientRequestBase
	{
		public bool IsValid { get; set; }

		protected DataValidationRequestBase(Guid scopeId) : base(scopeId)
		{
		}
	}
}
