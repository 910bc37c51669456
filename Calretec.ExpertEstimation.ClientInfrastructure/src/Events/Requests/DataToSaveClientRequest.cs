/*
 * Scoped request whose responder puts the data to save, of type TData, into Data.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public class DataToSaveClientRequest<TData> : ScopedClientRequestBase
	{
		public DataToSaveClientRequest(Guid scopeId)
			: base(scopeId)
		{
		}

		public TData Data { get; set; }
	}
}
