/*
 * Runs the item's bound Command whenever its edit value really changes, and offers a
 * PropertyChanged event for subclasses to raise.
 */
using DevExpress.Xpf.Bars;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Controls
{
    public class BarEditItemEx : BarEditItem, INotifyPropertyChanged
    {
        public BarEditItemEx()
        { }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            base.OnEditValueChanged(oldValue, newValue);

            // Strings compare by content, so equal text in a new instance does not run the
            // command; a non-string side becomes null here.
            if (oldValue is string || newValue is string)
            {
                string strOldValue = oldValue as string;
                string strNewValue = newValue as string;
                if (strOldValue == strNewValue)
                    return;
            }
            
            // Other values compare by reference, so two boxed copies of one number count as a
            // change.
            if (oldValue != newValue)
            {
                if (Command != null)
                    Command.Execute(null);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe between check and call from invoking
            // null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
