/*
 * Holds a project id and a note id, plus a flag that starts false and can only be turned on.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks.Notes
{
    public class NoteHasLinksCheck : ProjectRelatedCheck
    {
        #region Constructors

        public NoteHasLinksCheck(Guid projectId, Guid noteId)
            : base(projectId)
        {
            this.NoteId = noteId;
        }
        #endregion Constructors

        #region Properties

        public Guid NoteId { get; }

        public bool HasLinks { get; private set; }

        /// <summary>
        /// The only way to set HasLinks. Nothing here clears it, so once confirmed it stays true.
        /// </summary>
        public void ConfirmHasLinks()
        {
            this.HasLinks = true;
        }
        #endregion Properties
    }
}
