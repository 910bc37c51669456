using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Puts a pasted metric next to the details of the existing metric whose name it takes.
    /// </summary>
    public class MetricResolutionDto
    {
        public MetricClipboardModel Metric { get; set; }

        public string ExistingName { get; set; }

        public string ExistingDescription { get; set; }

        public decimal? ExistingMaximum { get; set; }

        public decimal? ExistingMinimum { get; set; }

        public Dtos.Metrics.ConflictResolution Resolution { get; set; }
    }
}
