using System;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    /// <summary>
    /// A pasted carbon profile that clashes with a project profile, and the id it is pasted under
    /// when both are kept.
    /// </summary>
    public class CarbonProfileResolutionDto
    {
        public CarbonProfileClipboardModel Reference { get; set; }

        public Guid NewId { get; set; }
    }
}
