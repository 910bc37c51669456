/*
 * Carries one folder's margin change: a direct flag, the folder Guid and two nullable percentages,
 * all fixed after construction by private setters.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    /// <summary>
    /// When resource folder margin has changed
    /// </summary>
    public class ResourceFolderMarginChangedClientMessage : ScopedClientMessageBase
    {
        /// <summary>
        /// The resourceCategoryId argument becomes FolderId. Either percentage may be null, so
        /// handlers must check HasValue before using it.
        /// </summary>
        public ResourceFolderMarginChangedClientMessage(Guid scopeId, Guid resourceCategoryId, decimal? marginPercentage, decimal? parentMarginPercentage, bool isDirect) : base(scopeId)
        {
            ParentMarginPercentage = parentMarginPercentage;
            IsDirect = isDirect;
            FolderId = resourceCategoryId;
            MarginPercentage = marginPercentage;
        }

        public bool IsDirect { get; private set; }
        public Guid FolderId { get; private set; }
        public decimal? MarginPercentage { get; private set; }
        public decimal? ParentMarginPercentage { get; private set; }
    }
}
