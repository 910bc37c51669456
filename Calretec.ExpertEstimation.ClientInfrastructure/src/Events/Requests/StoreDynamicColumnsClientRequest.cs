using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Asks the handlers of a scope to write the state of their dynamic columns (such as the
    /// chosen unit or carbon factor columns) into the layout model being stored.
    /// </summary>
    public class StoreDynamicColumnsClientRequest : ScopedClientRequestBase
    {
        public StoreDynamicColumnsClientRequest(Guid scopeId, IViewLayoutModel layoutModel)
            : base(scopeId)
        {
            LayoutModel = layoutModel;
        }

        public IViewLayoutModel LayoutModel { get; }
    }
}
