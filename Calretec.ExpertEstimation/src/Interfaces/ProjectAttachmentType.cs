/*
 * Turns off the missing XML comment warning around this one-member enum of attachment kinds.
 */
#pragma warning disable CS1591

namespace Calretec.ExpertEstimation.Interfaces
{
    public enum ProjectAttachmentType
    {
        Spreadsheet
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
