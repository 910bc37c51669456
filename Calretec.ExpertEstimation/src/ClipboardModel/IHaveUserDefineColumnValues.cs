/*
 * Exposes user column values as text keyed by column Guid.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    public interface IHaveUserDefineColumnValues
    {
        Dictionary<Guid, string> UserColumnValues { get; }
    }
}
