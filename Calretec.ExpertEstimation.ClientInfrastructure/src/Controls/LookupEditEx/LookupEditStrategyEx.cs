/*
 * Base edit strategy for the extended lookups. It builds the display filter from trimmed
 * auto-search text through a subclass-supplied criteria factory, turns blank new values into a
 * null edit value, and lets Space keep routing after base key handling.
 */
using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid.LookUp;
using System.Windows;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    public abstract class LookupEditStrategyEx : LookUpEditStrategy
    {
        protected LookupEditStrategyEx(LookUpEdit editor) : base(editor)
        {
        }

        protected abstract CriteriaOperator CreateDisplayFilterCriteria(string text);

        protected override void ProcessPreviewKeyDownInternal(KeyEventArgs e)
        {
            base.ProcessPreviewKeyDownInternal(e);

            if (e.Key == Key.Space)
            {
                // Clearing Handled after the base has run lets the Space key keep routing, so
                // spaces can still be typed into the search text.
                e.Handled = false;
            }
        }

        public override bool ProcessNewValue(string editText)
        {
            if (string.IsNullOrWhiteSpace(editText))
            {
                // Blank or whitespace-only text clears the editor value; the base is not asked to
                // add it.
                Editor.EditValue = null;
                return false;
            }

            return base.ProcessNewValue(editText);
        }

        public override void UpdateDisplayFilter()
        {
            // Auto-search text is trimmed, so " beam " filters like "beam", and whitespace-only
            // text reaches the factory as an empty string.
            ItemsProvider.SetDisplayFilterCriteria(CreateDisplayFilterCriteria(AutoSearchText.Trim()), CurrentDataViewHandle);
        }
    }
}
