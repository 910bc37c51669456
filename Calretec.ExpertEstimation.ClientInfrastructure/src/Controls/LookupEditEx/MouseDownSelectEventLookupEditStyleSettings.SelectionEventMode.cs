/*
 * Lookup style settings that make the editor use mouse down as its selection event, for every
 * editor asking.
 */
using DevExpress.Xpf.Editors.Internal;
using DevExpress.Xpf.Editors.Popups;
using DevExpress.Xpf.Grid.LookUp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    public partial class MouseDownSelectEventLookupEditStyleSettings : LookUpEditStyleSettings
    {
        protected override SelectionEventMode GetSelectionEventMode(ISelectorEdit edit)
        {
            return SelectionEventMode.MouseDown;
        }
    }
}
