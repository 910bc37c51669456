/*
 * Base view model for popup dialogs. It supplies default window settings, records whether the
 * dialog closed with a true result, and on deactivation unsubscribes itself and its event-handling
 * properties from the client event broker.
 */
using System.Dynamic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public abstract class PopupViewModel : ViewModel
    {
        private bool completedSuccessfully;

        protected PopupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            CanValidationOnLoad = true;
        }

        /// <summary>
        /// Each call builds a fresh bag holding two window settings. An override can call base and
        /// add or change members.
        /// </summary>
        public virtual ExpandoObject GetPopUpViewSettings()
        {
            dynamic result = new ExpandoObject();
            result.ShowInTaskbar = false;
            result.ResizeMode = ResizeMode.NoResize;

            return result;
        }

        public void SetDisplayName(string displayName)
        {
            DisplayName = displayName;
        }

        public bool CompletedSuccessfully
        {
            get => completedSuccessfully;
            set
            {
                // Returns early on an unchanged value, so bindings are notified only of real
                // changes.
                if (Equals(completedSuccessfully, value))
                {
                    return;
                }

                completedSuccessfully = value;
                NotifyOfPropertyChange();
            }
        }

        public override void TryClose(bool? dialogResult)
        {
            // A null dialogResult counts as false, so only an explicit true marks success. It is
            // set before the base close runs.
            CompletedSuccessfully = dialogResult.GetValueOrDefault();
            base.TryClose(dialogResult);
        }

        protected override void OnDeactivate(bool close)
        {
            CleanUpHandles();
        }

        private void CleanUpHandles()
        {
            // Reflects over the runtime type's public properties and keeps those whose type
            // implements some closed IHandle<T>. Each value is cast to non-generic IHandle, and
            // nulls are skipped.
            foreach (var propertyInfo in GetType().GetProperties().Where(p =>
                                                                             p.PropertyType.GetInterfaces().Any(
                                                                                                                i =>
                                                                                                                    i.IsGenericType &&
                                                                                                                    i.GetGenericTypeDefinition() ==
                                                                                                                    typeof(IHandle<>))))
            {
                var item = propertyInfo.GetValue(this) as IHandle;
                if (item != null)
                {
                    ClientEventBroker.UnSubscribe(item);
                }
            }

            // The popup itself is unsubscribed after its handler properties.
            ClientEventBroker.UnSubscribe(this);
        }
    }
}
