/*
 * Properties pane contract: a mutable list of record ids, display and hide calls, plus disposal,
 * read-only support and lock scope.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane
{
    public interface IPropertiesPaneViewModel : IDisposable, ISupportReadOnly, IHaveLockScope
    {
        IList<Guid> Ids { get; }
        
        void DisplayPropertiesPane();
        void HidePropertiesPane();
    }
}
