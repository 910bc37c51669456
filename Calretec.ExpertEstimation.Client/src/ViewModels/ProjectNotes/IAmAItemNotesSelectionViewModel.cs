/*
 * Names the cost schedule sections for item note selection, and gives an options view model per
 * section that exposes view and edit privileges.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.Dtos.ItemNotes;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectNotes
{
    public enum ItemNoteItemSelectionSection
    {
        [Description("Direct Cost Schedule")]
        DirectCostSchedule,

        [Description("Overhead Cost Schedule")]
        OverheadCostSchedule
    }

    public interface IAmAItemNotesSelectionViewModel : IAmAOptionsViewModel
    {
        ItemNoteItemSelectionSection Section { get; }
        
        bool HasViewPrivilege { get; }

        bool HasEditPrivilege { get; }

        /// <summary>
        /// LoadModelData fills the view model from a save request dto, and UpdateSaveRequestDto
        /// writes its state back into one.
        /// </summary>
        void LoadModelData(ItemNoteSelectionSaveRequestDto saveDto);

        void UpdateSaveRequestDto(ItemNoteSelectionSaveRequestDto saveDto);
    }
}
