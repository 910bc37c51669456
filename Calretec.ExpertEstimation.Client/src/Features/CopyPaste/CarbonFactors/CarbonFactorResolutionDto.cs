using System;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonFactors
{
    /// <summary>
    /// A pasted carbon factor whose name the project already uses with other content, and the id the
    /// pasted copy takes.
    /// </summary>
    public class CarbonFactorResolutionDto
    {
        public CarbonFactorClipboardModel Reference { get; set; }

        public Guid NewId { get; set; }
    }
}
