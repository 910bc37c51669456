/*
 * Holds editable copies of one resource's name, code, description, unit and base rate, and turns
 * them into an update request that flags only the fields that differ from the original. The Name
 * setter upper-cases input when required and refreshes CanOk, which keeps Ok disabled while the
 * name is blank.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Dialog that edits the main fields of one resource (name, code, description, unit and base
    /// rate). It gives the changed fields as an update request for the resource service.
    /// </summary>
    public class EditResourceViewModel : PopupViewModel
    {
        public delegate EditResourceViewModel Factory(ResourceModel resource, bool enforceUpperCaseNames);

        private readonly ResourceModel _resource;
        private readonly bool _enforceUpperCaseNames;
        private string _name;

        public EditResourceViewModel(ResourceModel resource, bool enforceUpperCaseNames, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            _resource = resource ?? throw new ArgumentNullException(nameof(resource));
            _enforceUpperCaseNames = enforceUpperCaseNames;
            // Assigns the field rather than the property, so an existing mixed-case name is shown
            // unchanged until the user edits it.
            _name = resource.Name;
            Code = resource.Code;
            Description = resource.Description;
            Unit = resource.Unit;
            // A missing base rate is shown as zero; ToUpdateRequest compares against the same
            // default, so an untouched null rate is not reported as changed.
            BaseRate = resource.BaseRate ?? 0M;
            DisplayName = "Edit Resource";
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = _enforceUpperCaseNames ? value?.ToUpperInvariant() : value;
                NotifyOfPropertyChange();
                // CanOk is derived from Name, so it must be re-announced here or the Ok button
                // would not re-enable.
                NotifyOfPropertyChange(nameof(CanOk));
            }
        }

        public string Code { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public decimal BaseRate { get; set; }

        public bool CanOk => !string.IsNullOrWhiteSpace(Name);

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);

        /// <summary>
        /// The fields changed in the dialog; Fields is None when nothing changed.
        /// </summary>
        public UpdateResourceRequest ToUpdateRequest()
        {
            var request = new UpdateResourceRequest { Id = _resource.Id, Fields = ResourceFields.None };
            // Only the name is trimmed. " ABC " against a stored "ABC" counts as unchanged, while
            // Code, Description and Unit keep their whitespace.
            var name = Name?.Trim();
            // Ordinal comparison makes a case-only change count: "abc" edited to "ABC" sets the
            // Name flag.
            if (!string.Equals(name, _resource.Name, StringComparison.Ordinal))
            {
                request.Name = name;
                request.Fields |= ResourceFields.Name;
            }

            if (!string.Equals(Code, _resource.Code, StringComparison.Ordinal))
            {
                request.Code = Code;
                request.Fields |= ResourceFields.Code;
            }

            if (!string.Equals(Description, _resource.Description, StringComparison.Ordinal))
            {
                request.Description = Description;
                request.Fields |= ResourceFields.Description;
            }

            if (!string.Equals(Unit, _resource.Unit, StringComparison.Ordinal))
            {
                request.Unit = Unit;
                request.Fields |= ResourceFields.Unit;
            }

            // With a stored null and BaseRate left at 0 there is no change, so a null rate can't
            // be replaced by an explicit zero.
            if (BaseRate != (_resource.BaseRate ?? 0M))
            {
                request.BaseRate = BaseRate;
                request.Fields |= ResourceFields.BaseRate;
            }

            return request;
        }
    }
}
