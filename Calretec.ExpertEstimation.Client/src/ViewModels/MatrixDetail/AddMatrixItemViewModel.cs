using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail
{
    /// <summary>
    /// Dialog that asks where a new matrix item goes (vertical, horizontal) and which cost
    /// estimate template it uses: an existing one of the matrix or a new one named here. Add is
    /// allowed only for a free location.
    /// </summary>
    public class AddMatrixItemViewModel : PopupViewModel
    {
        private readonly MatrixItemViewModel[] _items;
        private int _vertical;
        private int _horizontal;
        private CostEstimateTemplateViewModel _selectedTemplate;
        private string _newTemplateName;

        public AddMatrixItemViewModel(IClientEventBroker clientEventBroker, MatrixItemViewModel[] items,
            CostEstimateTemplateViewModel[] templates, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            _items = items ?? new MatrixItemViewModel[0];
            Templates = templates ?? new CostEstimateTemplateViewModel[0];
            DisplayName = "Add Matrix Item";

            // The first free place after the existing items is offered.
            _vertical = _items.Any() ? _items.Max(i => i.Vertical) + 1 : 1;
            _horizontal = 1;
        }

        public IReadOnlyList<CostEstimateTemplateViewModel> Templates { get; }

        public int Vertical
        {
            get => _vertical;
            set
            {
                if (_vertical == value) return;
                _vertical = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanAdd));
            }
        }

        public int Horizontal
        {
            get => _horizontal;
            set
            {
                if (_horizontal == value) return;
                _horizontal = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanAdd));
            }
        }

        /// <summary>
        /// An existing template of the matrix; null when a new template is named instead.
        /// </summary>
        public CostEstimateTemplateViewModel SelectedTemplate
        {
            get => _selectedTemplate;
            set
            {
                if (ReferenceEquals(_selectedTemplate, value)) return;
                _selectedTemplate = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanAdd));
            }
        }

        public string NewTemplateName
        {
            get => _newTemplateName;
            set
            {
                if (_newTemplateName == value) return;
                _newTemplateName = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanAdd));
            }
        }

        public bool IsLocationTaken => _items.Any(i => i.Vertical == Vertical && i.Horizontal == Horizontal);

        public bool CanAdd => Vertical > 0 && Horizontal > 0 && !IsLocationTaken && !string.IsNullOrWhiteSpace(GetSelectedMatrixName());

        /// <summary>
        /// The name of the template the new item uses: the chosen template, else the new name.
        /// </summary>
        public string GetSelectedMatrixName()
        {
            return SelectedTemplate?.Name ?? NewTemplateName?.Trim();
        }

        public void Add()
        {
            if (!CanAdd)
            {
                return;
            }

            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
