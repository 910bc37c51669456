/*
 * Keeps a list grid's layout text and optional font size for a view identified by ViewId and
 * VersionNumber.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class TodoListViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }

        public string GridLayout { get; set; }

        public double? GridFontSize { get; set; }
    }
}
