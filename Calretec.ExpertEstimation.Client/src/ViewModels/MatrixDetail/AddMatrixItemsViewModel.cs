/*
 * Collects the options for adding a block of matrix items. It closes with true only when they pass
 * CanAdd, or with false on Cancel. Every setter goes through Changed, which also re-raises CanAdd
 * so the Add button follows each edit. Callers read the template name the items should use through
 * GetSelectedMatrixName, which depends on MatrixTemplateOption.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums.Matrices;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail
{
    /// <summary>
    /// Dialog for adding a block of matrix items: vertical and horizontal ranges with their steps,
    /// and whether the items share a new template, get one each, or use an existing template.
    /// </summary>
    public class AddMatrixItemsViewModel : PopupViewModel
    {
        /// <summary>
        /// Both ranges start at 1 to 1 with step 1, and the option starts at one new template per
        /// item, so a freshly opened dialog can already Add a single item at 1, 1.
        /// </summary>
        private int _fromVertical = 1;
        private int _toVertical = 1;
        private int _verticalIncrement = 1;
        private int _fromHorizontal = 1;
        private int _toHorizontal = 1;
        private int _horizontalIncrement = 1;
        private NewMatrixItemTemplateSelection _matrixTemplateOption = NewMatrixItemTemplateSelection.NewTemplatePerMatrixItem;
        private CostEstimateTemplateViewModel _selectedTemplate;
        private string _newTemplateName;

        public AddMatrixItemsViewModel(IClientEventBroker clientEventBroker, CostEstimateTemplateViewModel[] templates, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            Templates = templates ?? new CostEstimateTemplateViewModel[0];
            DisplayName = "Add Matrix Items";
        }

        public IReadOnlyList<CostEstimateTemplateViewModel> Templates { get; }

        /// <summary>
        /// Setters store and notify without an equality check, so setting the same value again
        /// still raises both notices.
        /// </summary>
        public int FromVertical { get => _fromVertical; set { _fromVertical = value; Changed(nameof(FromVertical)); } }

        public int ToVertical { get => _toVertical; set { _toVertical = value; Changed(nameof(ToVertical)); } }

        public int VerticalIncrement { get => _verticalIncrement; set { _verticalIncrement = value; Changed(nameof(VerticalIncrement)); } }

        public int FromHorizontal { get => _fromHorizontal; set { _fromHorizontal = value; Changed(nameof(FromHorizontal)); } }

        public int ToHorizontal { get => _toHorizontal; set { _toHorizontal = value; Changed(nameof(ToHorizontal)); } }

        public int HorizontalIncrement { get => _horizontalIncrement; set { _horizontalIncrement = value; Changed(nameof(HorizontalIncrement)); } }

        public NewMatrixItemTemplateSelection MatrixTemplateOption
        {
            get => _matrixTemplateOption;
            set { _matrixTemplateOption = value; Changed(nameof(MatrixTemplateOption)); }
        }

        public CostEstimateTemplateViewModel SelectedTemplate
        {
            get => _selectedTemplate;
            set { _selectedTemplate = value; Changed(nameof(SelectedTemplate)); }
        }

        public string NewTemplateName
        {
            get => _newTemplateName;
            set { _newTemplateName = value; Changed(nameof(NewTemplateName)); }
        }

        /// <summary>
        /// Increments are not checked here, only that each range starts above zero and does not run
        /// backwards. Example: FromVertical 3 with ToVertical 2 disables Add. With NewTemplate
        /// chosen, a blank name disables it too, while NewTemplatePerMatrixItem needs no name.
        /// </summary>
        public bool CanAdd =>
            FromVertical > 0 && ToVertical >= FromVertical &&
            FromHorizontal > 0 && ToHorizontal >= FromHorizontal &&
            (MatrixTemplateOption == NewMatrixItemTemplateSelection.NewTemplatePerMatrixItem || !string.IsNullOrWhiteSpace(GetSelectedMatrixName()));

        /// <summary>
        /// The template name the items use: the chosen existing template, or the name of the new
        /// shared template; null when each item gets its own new template.
        /// </summary>
        public string GetSelectedMatrixName()
        {
            switch (MatrixTemplateOption)
            {
                case NewMatrixItemTemplateSelection.ExistingTemplate:
                    // Null when no existing template is chosen, which keeps CanAdd false.
                    return SelectedTemplate?.Name;
                case NewMatrixItemTemplateSelection.NewTemplate:
                    // Trimmed, so a name made only of spaces counts as blank in CanAdd.
                    return NewTemplateName?.Trim();
                default:
                    // Covers NewTemplatePerMatrixItem, where no template name is given in this
                    // dialog.
                    return null;
            }
        }

        public void Add()
        {
            // Guards against a call made while CanAdd is false, leaving the dialog open.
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

        private void Changed(string propertyName)
        {
            NotifyOfPropertyChange(propertyName);
            NotifyOfPropertyChange(nameof(CanAdd));
        }
    }
}
