using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet
{
    /// <summary>
    /// Dialog for a new take-off set: its name, description, reference and the names of its
    /// attributes (one per line in AttributesText). OK needs a name.
    /// </summary>
    public class CreateTakeOffSetViewModel : PopupViewModel
    {
        public delegate CreateTakeOffSetViewModel Factory();

        private string _newTakeOffSetName;
        private string _attributesText;

        public CreateTakeOffSetViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            DisplayName = "Create Take-Off Set";
        }

        /// <summary>
        /// The name as typed (bound to the NewTakeOffSetName box).
        /// </summary>
        public string NewTakeOffSetName
        {
            get => _newTakeOffSetName;
            set
            {
                _newTakeOffSetName = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanOk));
            }
        }

        public string TakeOffSetName => NewTakeOffSetName?.Trim();

        public string TakeOffSetDescription { get; set; }

        /// <summary>
        /// The reference as typed; left empty, it is empty text (a set's reference is never null).
        /// </summary>
        public string TakeOffSetReference { get; set; } = string.Empty;

        /// <summary>
        /// The attribute names, one per line.
        /// </summary>
        public string AttributesText
        {
            get => _attributesText;
            set
            {
                _attributesText = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(SelectedAttributes));
            }
        }

        /// <summary>
        /// The distinct, non-empty attribute names in the order typed.
        /// </summary>
        public IEnumerable<string> SelectedAttributes => (AttributesText ?? string.Empty)
            .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
            .Select(a => a.Trim())
            .Where(a => a.Length > 0)
            .Distinct(StringComparer.CurrentCultureIgnoreCase);

        public bool CanOk => !string.IsNullOrWhiteSpace(TakeOffSetName);

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);
    }
}
