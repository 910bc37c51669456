/*
 * Holds the audio settings, a master on/off flag and a list of sounds tied to actions, and raises
 * PropertyChanged whenever either property gets a different value so that bound views or listeners
 * can react. A new instance starts with sounds enabled and an empty list, never null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    public class AudioOptionsModel : INotifyPropertyChanged
    {
        private List<SoundForAction> _configuredSounds;

        private bool _enableSounds;

        public AudioOptionsModel()
        {
            EnableSounds = true;
            ConfiguredSounds = new List<SoundForAction>();
        }

        public List<SoundForAction> ConfiguredSounds
        {
            get
            {
                return _configuredSounds;
            }

            set
            {
                // This is a reference comparison, so adding to or removing from the current list
                // sends no notification; only assigning a different list instance does.
                if (_configuredSounds == value)
                {
                    return;
                }

                _configuredSounds = value;
                OnPropertyChanged();
            }
        }

        public bool EnableSounds
        {
            get { return _enableSounds; }
            set
            {
                if (Equals(_enableSounds, value))
                {
                    return;
                }

                _enableSounds = value;
                OnPropertyChanged();
            }
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // When no handler is subscribed the null-conditional call raises nothing, and
            // CallerMemberName fills in the name of the calling property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

}
