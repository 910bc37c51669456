/*
 * Popup colour editor that, after the base builds its palettes, adds a fixed-alpha copy of each
 * one through PaletteExtensions.
 */
using DevExpress.Xpf.Editors;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.ColorPicker
{
    public class PopupColorEditEx : PopupColorEdit
    {
        protected override void InitializePaletteCollection()
        {
            base.InitializePaletteCollection();
            Palettes.AddOpacityPalettesForPaletteCollection();
        }
    }
}
