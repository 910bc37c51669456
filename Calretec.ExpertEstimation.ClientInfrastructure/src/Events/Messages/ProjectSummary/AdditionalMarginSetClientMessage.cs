/*
 * Passes the lock scope Guid to the base constructor as the scope and carries two MarginSettingDto
 * arrays, direct and overhead. Both arrays are stored by reference and are publicly settable.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class AdditionalMarginSetClientMessage : ScopedClientMessageBase
    {
        public AdditionalMarginSetClientMessage(Guid lockScope, MarginSettingDto[] directItems, MarginSettingDto[] overheadItems) : base(lockScope)
        {
            DirectItems = directItems;
            OverheadItems = overheadItems;
        }

        public MarginSettingDto[] DirectItems { get; set; }
        public MarginSettingDto[] OverheadItems { get; set; }
    }

}
