/*
 * Scoped message announcing an added global define. The new define's data model is held read-only,
 * and scopeId is passed to the scoped base class; the constructor takes the model before the
 * scope.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines
{
    public class GlobalDefinesAddedClientMessage : ScopedClientMessageBase
    {
        public GlobalDefineDataModel NewGlobalDefine { get; }

        public GlobalDefinesAddedClientMessage(GlobalDefineDataModel newGlobalDefine, Guid scopeId)
            : base(scopeId)
        {
            NewGlobalDefine = newGlobalDefine;
        }
    }
}
