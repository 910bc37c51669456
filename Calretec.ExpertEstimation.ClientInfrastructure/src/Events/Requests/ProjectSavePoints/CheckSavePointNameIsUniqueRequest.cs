/*
 * Scoped request fixing a save point name and a target save point id at construction. Its IsUnique
 * answer starts false, so an unset answer reads as "not unique".
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectSavePoints;

public class CheckSavePointNameIsUniqueRequest : ScopedClientRequestBase
{
    public CheckSavePointNameIsUniqueRequest(Guid scopeId, string savePointName, Guid targetSavePointId) : base(scopeId)
    {
        SavePointName = savePointName;
        TargetSavePointId = targetSavePointId;
    }
    
    public string SavePointName { get; }
    
    public Guid TargetSavePointId { get; }
    
    public bool IsUnique { get; set; }
}
