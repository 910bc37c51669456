using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    /// <summary>
    /// Pairs a group resource, held as the IResource object rather than an id, with its updated
    /// question defines; both are set only in the constructor.
    /// </summary>
    public class GroupResourceQuestionDefinesUpdated : ProjectRelatedFact
    {
        public GroupResourceQuestionDefinesUpdated(Guid projectId, IResource groupResource, IQuestionDefines questionDefines) : base(projectId)
        {
            GroupResource = groupResource;
            QuestionDefines = questionDefines;
        }

        public IResource GroupResource { get; private set; }

        public IQuestionDefines QuestionDefines { get; private set; }

    }
}
