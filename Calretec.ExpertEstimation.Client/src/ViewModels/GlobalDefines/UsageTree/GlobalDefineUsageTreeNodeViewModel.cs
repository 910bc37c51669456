using System;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines.UsageTree
{
    /// <summary>
    /// A row of the global define usage tree: a global define (no parent) or a schedule item whose
    /// formula uses the define of its parent row.
    /// </summary>
    public class GlobalDefineUsageTreeNodeViewModel : PropertyChangedBaseEx
    {
        public GlobalDefineUsageTreeNodeViewModel(Guid id, Guid parentId, string name, string description)
        {
            Id = id;
            ParentId = parentId;
            Name = name;
            Description = description;
        }

        public Guid Id { get; }

        public Guid ParentId { get; }

        public string Name { get; }

        public string Description { get; }
    }
}
