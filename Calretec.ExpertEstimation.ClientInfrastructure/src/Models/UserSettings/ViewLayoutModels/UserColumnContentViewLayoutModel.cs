/*
 * Wraps ViewId, VersionNumber and a LayoutStore that the constructor creates, so code reading a
 * freshly built instance finds a store rather than null.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class UserColumnContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public UserColumnContentViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }

        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
