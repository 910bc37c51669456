using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// A pasted global define whose name is already taken in the project by a define of another
    /// value.
    /// </summary>
    public class GlobalDefineResolutionDto
    {
        /// <summary>
        /// The pasted define.
        /// </summary>
        public ReferencedDefineClipboardModel Reference { get; set; }

        /// <summary>
        /// The name of the project's define it clashes with.
        /// </summary>
        public string ResolvedName { get; set; }

        public decimal ExistingGlobalDefineValue { get; set; }
    }
}
