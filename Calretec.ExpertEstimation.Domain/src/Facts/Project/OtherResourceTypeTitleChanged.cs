/*
 * Reports a change of the project's other resource type title, keeping both the new and the
 * previous title, so a listener can tell what the text was before the change as well as after it.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class OtherResourceTypeTitleChanged : ProjectRelatedFact
    {
        public OtherResourceTypeTitleChanged(Guid projectId, string newOtherResourceTypeTitle, string previousOtherResourceTypeTitle) : base(projectId)
        {
            NewOtherResourceTypeTitle = newOtherResourceTypeTitle;
            PreviousOtherResourceTypeTitle = previousOtherResourceTypeTitle;
        }

        public string NewOtherResourceTypeTitle { get; set; }
        public string PreviousOtherResourceTypeTitle { get; set; }
    }
}
