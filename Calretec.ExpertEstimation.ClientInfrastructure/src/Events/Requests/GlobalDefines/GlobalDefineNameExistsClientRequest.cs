using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.GlobalDefines;

/// <summary>
/// Asks whether a candidate name is already in use among existing and pasted global defines.
/// </summary>
public sealed class GlobalDefineNameExistsClientRequest : ScopedClientRequestBase
{
    /// <summary>
    /// DefineId lets the handler leave out the define that owns the name.
    /// </summary>
    public GlobalDefineNameExistsClientRequest(Guid scopeId, Guid defineId, string defineName) : base(scopeId)
    {
        DefineId = defineId;
        
        DefineName = defineName;
    }
    

    public Guid DefineId { get; }

    /// <summary>
    /// This is a value that is used to determine if a name already exists in the system. THIS IS NOT THE DEFINE's NAME.
    /// When pasting multiple defines into Global Defines Manager, I have to ensure that a define generated name isn't already used for an existing or another pasted define.
    /// To resolve this issue, I capture the paste name into this property, which is sometimes different to the define's name, 
    /// Therefore name checking for use for both pasted and existing defines will work.
    /// </summary>
    public string DefineName { get; }
    
    /// <summary>
    /// False until a handler finds a clash.
    /// </summary>
    public bool NameExists { get; set; }
}
