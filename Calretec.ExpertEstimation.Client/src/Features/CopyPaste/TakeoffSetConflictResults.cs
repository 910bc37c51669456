/*
 * Holds take-off set paste requests and reports conflicts whenever at least one is queued.
 * TakeOffSetResolutionDto pairs a clipboard take-off set with the existing set's reference name,
 * name and description, the chosen resolution, and difference text for both templates.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public class TakeoffSetConflictResults : IHaveConflictStatus
    {
        public TakeoffSetConflictResults()
        {
            // TakeOffs is created here and has a private setter, so HasConflicts never sees null.
            TakeOffs = new List<TakeOffSetPasteRequest>();
        }

        public List<TakeOffSetPasteRequest> TakeOffs { get; private set; }

        public bool HasConflicts => TakeOffs.Any();
    }

    public class TakeOffSetResolutionDto
    {
        public TakeOffSetClipboardModel TakeOffSet { get; set; }
        
        public string ExistingReferenceName { get; set; }

        public string ExistingName { get; set; }

        public string ExistingDescription { get; set; }

        public ConflictResolution Resolution { get; set; }

        public string NewTemplateDifferences { get; set; }

        public string ExistingTemplateDifferences { get; set; }

    }
}
