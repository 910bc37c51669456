/*
 * Colour editor that, once the base editor has built its palettes, adds a copy of each palette
 * with a fixed alpha.
 */
using DevExpress.Xpf.Editors;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.ColorPicker
{
    public class ColorEditEx : ColorEdit
    {
        protected override void InitializePaletteCollection()
        {
            base.InitializePaletteCollection();
            Palettes.AddOpacityPalettesForPaletteCollection();
        }
    }
}
