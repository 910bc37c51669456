/*
 * Stores a usage tree's grid layout, optional font size and display mode; ShowUsagePath starts
 * true, while DisplayMode starts at the enum's default value.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ResourceUsageTreeViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public bool ShowUsagePath { get; set; } = true;

        public ResourceUsageDisplayModes DisplayMode { get; set; }

        public double? GridFontSize { get; set; }
        public string GridLayout { get; set; }
        public string VersionNumber { get; set; }
        public Guid ViewId { get; set; }
    }
}
