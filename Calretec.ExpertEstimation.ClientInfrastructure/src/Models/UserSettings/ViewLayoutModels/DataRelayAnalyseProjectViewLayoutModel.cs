/*
 * Saves several labelled grid layouts for one data relay analyse-project view. The array starts
 * empty rather than null, so it can be enumerated without a null check.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class DataRelayAnalyseProjectViewLayoutModel : IViewLayoutModel, IHaveManyGridViewLayoutModels
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LabelledGridViewLayoutModel[] LabelledGridViewLayoutModels { get; set; } = new LabelledGridViewLayoutModel[] { };
    }
}
