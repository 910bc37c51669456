/*
 * Holds the user's registered text-insert macros as an array and raises PropertyChanged when a
 * different array is assigned. It starts with an empty array rather than null.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    public class CommonPhrasesOptionsModel : INotifyPropertyChanged
    {
        private TextInsertUserMacroModel[] _registeredTextInsertMacros;

        public CommonPhrasesOptionsModel()
        {
            RegisteredTextInsertMacros = new TextInsertUserMacroModel[0];
        }

        public TextInsertUserMacroModel[] RegisteredTextInsertMacros
        {
            get
            {
                return _registeredTextInsertMacros;
            }

            set
            {
                // Equals on arrays compares references, so editing elements in place sends no
                // notification; assign a whole new array to notify listeners.
                if (Equals(_registeredTextInsertMacros, value))
                {
                    return;
                }

                _registeredTextInsertMacros = value;
                OnPropertyChanged();
            }
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no argument, the name is the calling member's, here RegisteredTextInsertMacros.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
