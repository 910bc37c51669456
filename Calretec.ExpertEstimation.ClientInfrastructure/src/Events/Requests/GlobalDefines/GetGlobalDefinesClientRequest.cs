/*
 * Scoped request whose GlobalDefineDto array is null after construction, so "null" and "empty" are
 * separate states.
 */
using System;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.GlobalDefines;

public class GetGlobalDefinesClientRequest : ScopedClientRequestBase
{
    public GetGlobalDefinesClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public GlobalDefineDto[] GlobalDefines { get; set; }
}
