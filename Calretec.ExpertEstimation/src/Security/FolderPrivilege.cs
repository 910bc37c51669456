/*
 * Abstract base for folder privileges; Privilege collects its subclasses into
 * FolderPrivilegeTypes.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security
{
    [PrivilegeMetaData("{EFF21E0C-0B31-41C0-A36A-BB1A03CD0E22}", "Privilege Type For Folders")]
    public abstract class FolderPrivilege : Privilege
    {
    }
}
