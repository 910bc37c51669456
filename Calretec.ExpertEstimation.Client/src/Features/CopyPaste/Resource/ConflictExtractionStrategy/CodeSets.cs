/*
 * Records on the resolution decisions whether the pasted clipboard carries any code sets, without
 * extracting any conflicts itself. It declares itself applicable to pastes within the same project
 * too.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy;

public class CodeSets : IResourceConflictExtractor
{
    public virtual int ProcessOrder => 7;

    /// <inheritdoc/>
    public bool ApplicableToSameProjectPastes => true;

    public void ProcessConflicts(ResourceScheduleClipboardModel models, ResourceConflictResolutionDecisions result)
    {
        if (models is null)
        {
            throw new ArgumentNullException(nameof(models));
        }

        if (result is null)
        {
            throw new ArgumentNullException(nameof(result));
        }

        Process(models.CodeScheduleDetails, result);
    }

    private void Process(CodeScheduleClipboardModel codeDetails, ConflictResolutionDecisions result)
    {
        // A null code schedule and a null or empty CodeSets both give false, and the flag is
        // overwritten on each call rather than combined with an earlier value.
        result.ContainsCodeAllocations = codeDetails != null && !codeDetails.CodeSets.IsNullOrEmpty();
    }
}
