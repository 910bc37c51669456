using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// One resource rename: the resource's current name and the name it is to get.
    /// </summary>
    public class ResourceNameChangeModel
    {
        public Guid ResourceId { get; set; }

        public string CurrentName { get; set; }

        public string NewName { get; set; }
    }
}
