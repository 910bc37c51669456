/*
 * The project-properties section for the opening note: the note text and a flag for whether there
 * is one. Section always reports OpeningNote.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesOpeningNoteClientDataModel : IProjectPropertiesClientDataModel
    {
        public ProjectPropertiesOpeningNoteClientDataModel(string openingNote, bool hasOpeningNote)
        {
            OpeningNote = openingNote;
            HasOpeningNote = hasOpeningNote;
        }

        public string OpeningNote { get; set; }

        /// <summary>
        /// Stored apart from OpeningNote and not derived from the text, so a non-empty note can
        /// still carry false.
        /// </summary>
        public bool HasOpeningNote { get; set; }

        public ProjectPropertiesSection Section => ProjectPropertiesSection.OpeningNote;
    }
}
