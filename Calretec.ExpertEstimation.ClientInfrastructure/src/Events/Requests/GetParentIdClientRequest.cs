/*
 * Scoped request answered with a Guid, which is Guid.Empty until set.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public class GetParentIdClientRequest : ScopedClientRequestBase
	{
		public GetParentIdClientRequest(Guid scopeId) : base(scopeId)
		{
		}

		public Guid Id { get; set; }
	}
}
