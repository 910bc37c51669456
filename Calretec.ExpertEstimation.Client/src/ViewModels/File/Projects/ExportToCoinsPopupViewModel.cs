/*
 * Collects the settings for a Coins export: code set, up to ten level codes, item code, resource
 * code, resource category and whether child items are included. The constructor fills each option
 * list from the supplied CoinsExportOptionsDto after a placeholder entry, and chains the level
 * selectors so each level reads the Options collection of the level before it. Changing a level
 * refreshes every deeper level and rebuilds the item code list, and changing the resource code
 * rebuilds the category list without that code. Export sends the current selections to the service
 * for validation, shows any errors or warnings in a modal dialog, and closes the popup unless that
 * dialog is not confirmed.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ExportToCoins;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
    /// <summary>
    /// Provides behaviour for the exporting project to Coins popup view.
    /// </summary>
    public class ExportToCoinsPopupViewModel : PopupViewModel
    {
        #region Private members

        /// <summary>
        /// Fixes the number of level selectors; the constructor creates exactly this many, numbered
        /// 1 to 10.
        /// </summary>
        private const int MaxDepth = 10;
        private readonly Guid _projectId;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private Guid? _selectedResourceCodeId;
        private bool _includeChildItems;
        private Guid? _selectedCodeSetId;
        /// <summary>
        /// Not nullable: Guid.Empty stands for the "Use Item Numbers" entry rather than "nothing
        /// selected".
        /// </summary>
        private Guid _selectedItemCodeId;
        private Guid? _selectedResourceCategoryId;
        
        #endregion

        #region Constructor
        
        public ExportToCoinsPopupViewModel(Guid projectId,
                                           IClientEventBroker clientEventBroker,
                                           IProjectManagementCommandService projectManagementCommandService,
                                           IModalDialogProvider modalDialogProvider,
                                           ISecurityProvider securityProvider,
                                           CoinsExportOptionsDto options)
            : base(clientEventBroker, securityProvider)
        {
            // The null-id placeholder is the first entry in the list.
            CodeSetOptions = new BindableCollectionEx<EntitySelectionViewModel>(true) 
            { 
                new EntitySelectionViewModel(null, "Select Code Set")
            };

            // The Guid.Empty entry survives every rebuild, because UpdateLevelCodeOptions removes
            // only entries whose id differs from Guid.Empty.
            ItemCodeOptions = new BindableCollectionEx<EntitySelectionViewModel>(true) 
            { 
                new EntitySelectionViewModel(Guid.Empty, "Use Item Numbers")
            };

            LevelCodeOptions = new LevelCodeSelectionViewModel[MaxDepth];

            ResourceCategoryOptions = new BindableCollectionEx<EntitySelectionViewModel>(true)
            {
                new EntitySelectionViewModel(null, "Select Resource User Defined Column")
            };

            ResourceCodeOptions = new BindableCollectionEx<EntitySelectionViewModel>(true)
            {
                new EntitySelectionViewModel(null, "Select Resource User Defined Column")
            };

            _modalDialogProvider = modalDialogProvider;
            _projectId = projectId;
            _projectManagementCommandService = projectManagementCommandService;
            _selectedItemCodeId = Guid.Empty;

            CodeSetOptions.AddRange(ToEntitySelectionViewModels(options.CodeSets));
            // Materialised once, so the resource code and resource category lists hold the same
            // view model instances.
            var resourceModel = ToEntitySelectionViewModels(options.ResourceUserColumns);
            ResourceCodeOptions.AddRange(resourceModel);
            ResourceCategoryOptions.AddRange(resourceModel);

            // The schedule columns feed both level 1 and the initial item code list.
            var scheduleModel = options.ScheduleUserColumns
                .Select(optionDto => new SelectableEntityViewModel(optionDto.Id, optionDto.Description)).ToArray();

            for (int i = 0; i < MaxDepth; i++)
            {
                // Index i holds level i + 1. Index 0 takes the schedule columns, and each later
                // index takes the previous level's Options, so with 10 levels the chain runs from
                // 1 to 10. Each level reports its changes through UpdateLevelCodeOptions.
                LevelCodeOptions[i] = new LevelCodeSelectionViewModel(
                    level: i + 1, 
                    availableOptions: i <= 0 
                        ? scheduleModel 
                        : LevelCodeOptions[i - 1].Options,
                    onUpdate: UpdateLevelCodeOptions);
            }

            ItemCodeOptions.AddRange(scheduleModel);

            DisplayName = "Export to Coins";
            IsReady = true;
        }
        #endregion
        
        /// <summary>
        /// With MaxDepth at 10, levels 2 to 10 always exist, so the result rests on the base class
        /// IsValid.
        /// </summary>
        public bool CanExport => LevelCodeOptions.Any(level => level.Level > 1) && IsValid();
        
        /// <summary>
        /// Gets the CODE SET options.
        /// </summary>
        public BindableCollectionEx<EntitySelectionViewModel> CodeSetOptions { get; }

        public bool IncludeChildItems 
        { 
            get => _includeChildItems; 
            set
            {
                // Skips the assignment and the notification when the value is unchanged; the other
                // setters use the same guard.
                if (Equals(_includeChildItems, value)) { return; }

                _includeChildItems = value;
                NotifyOfPropertyChange(() => IncludeChildItems);
            }
        }

        /// <summary>
        /// Gets the Item Code options.
        /// </summary>
        public BindableCollectionEx<EntitySelectionViewModel> ItemCodeOptions { get; }

        public LevelCodeSelectionViewModel[] LevelCodeOptions { get; }

        /// <summary>
        /// Gets the Resource Category options.
        /// </summary>
        public BindableCollectionEx<EntitySelectionViewModel> ResourceCategoryOptions { get; }

        /// <summary>
        /// Gets the Resource Code options.
        /// </summary>
        public BindableCollectionEx<EntitySelectionViewModel> ResourceCodeOptions { get; }

        /// <summary>
        /// Gets or sets the selected CODE SET id.
        /// </summary>
        [Required]
        public Guid? SelectedCodeSetId
        {
            get => _selectedCodeSetId;
            set
            {
                if (Equals(_selectedCodeSetId, value)) { return; }

                _selectedCodeSetId = value;
                // CanExport is re-raised because its result depends on the selections through
                // IsValid.
                NotifyOfPropertyChange(() => CanExport);
                NotifyOfPropertyChange(() => SelectedCodeSetId);
            }
        }

        /// <summary>
        /// Gets or sets the selected Item Code id.
        /// </summary>
        [Required]
        public Guid SelectedItemCodeId
        {
            get => _selectedItemCodeId;
            set
            {
                if (Equals(_selectedItemCodeId, value)) { return; }

                _selectedItemCodeId = value;
                NotifyOfPropertyChange(() => CanExport);
                NotifyOfPropertyChange(() => SelectedItemCodeId);
            }
        }

        /// <summary>
        /// Gets or sets the selected Resource Category id.
        /// </summary>
        [Required]
        public Guid? SelectedResourceCategoryId
        {
            get => _selectedResourceCategoryId;
            set
            {
                if (Equals(_selectedResourceCategoryId, value)) { return; }

                _selectedResourceCategoryId = value;
                NotifyOfPropertyChange(() => CanExport);
                NotifyOfPropertyChange(() => SelectedResourceCategoryId);
            }
        }

        /// <summary>
        /// Gets or sets the selected Resource Code Code id.
        /// </summary>
        [Required]
        public Guid? SelectedResourceCodeId { 
            get => _selectedResourceCodeId; 
            set 
            { 
                if (Equals(_selectedResourceCodeId, value)) { return; }

                _selectedResourceCodeId = value;
                NotifyOfPropertyChange(() => CanExport);
                NotifyOfPropertyChange(() => SelectedResourceCodeId);
                // Rebuilt after the new code is stored, so the category list can exclude the code
                // that is now selected.
                UpdateResourceCategoryOptions();
            } 
        }

        /// <summary>
        /// Runs validation first. ShowModal returns a nullable bool, so a false or null result
        /// stops the coroutine and leaves the popup open. Only a clean validation or a confirmed
        /// dialog reaches the close.
        /// </summary>
        public IResult Export()
        {
            if(!Validate(out var errors, out var warnings))
            {
                var dialog = new ExportValidationResultViewModel(ClientEventBroker, SecurityProvider, errors, warnings)
                {
                    DisplayName = Resources.ExportToCoinsDialogMessage
                };

                if(_modalDialogProvider.ShowModal(dialog) != true) { return Stop.Now(); }
            }

            // Set before closing so that whatever owns the popup can read the outcome once it
            // closes.
            CompletedSuccessfully = true;
            return Close.Screen(this);
        }

        #region Helpers

        /// <summary>
        /// ToArray makes the projection run once, so the same instances are returned on every
        /// enumeration.
        /// </summary>
        private static IEnumerable<EntitySelectionViewModel> ToEntitySelectionViewModels(IEnumerable<EntitySelectionDto> entitySelectionDtos)
            => entitySelectionDtos.Select(dto => new EntitySelectionViewModel( dto)).ToArray();

        /// <summary>
        /// Called back by a level selector when it changes. Levels above the changed one are
        /// updated in array order, ascending, so each one refreshes after the level it reads from.
        /// For example, a change at level 3 updates levels 4 through 10, then rebuilds the item
        /// codes from level 10.
        /// </summary>
        private void UpdateLevelCodeOptions(LevelCodeSelectionViewModel selectedLevel)
        {
            LevelCodeOptions.Where(level => level.Level > selectedLevel.Level).ForEach(level => level.Update());

            ItemCodeOptions.UpdateThenNotify(updateAction: () =>
            {
                // The last level is the end of the chain. Its options that have an id and are not
                // marked Selected are cloned, so the item code entries are separate instances from
                // the level entries.
                var items = LevelCodeOptions.Last().Options
                    .Where(option => option.Id.HasValue && !option.Selected)
                    .Select(option => option.Clone()).ToArray();

                // Clears every entry except "Use Item Numbers"; null ids also count as different
                // from Guid.Empty and are removed.
                ItemCodeOptions.Remove(option => option.Id != Guid.Empty);
                ItemCodeOptions.AddRange(items);

                // If the previous item code is no longer offered, the selection falls back to "Use
                // Item Numbers".
                if(ItemCodeOptions.None(option => option.Id == SelectedItemCodeId))
                {
                    SelectedItemCodeId = Guid.Empty;
                }

                // Raised even when the value did not change, because the setter stays silent in
                // that case and the list behind the selection has just been replaced.
                NotifyOfPropertyChange(() => SelectedItemCodeId);
            });

            NotifyOfPropertyChange(() => CanExport);
        }

        /// <summary>
        /// Removes every entry except the null placeholder, then copies back the resource code
        /// entries other than the selected code. For example, if the code list is {placeholder, A,
        /// B, C} and B is chosen, the category list becomes {placeholder, A, C}. A category of B
        /// then resets to null.
        /// </summary>
        private void UpdateResourceCategoryOptions()
        {
            // Captured before the list is rebuilt, because the check below needs the old
            // selection.
            var currentSelectedId = SelectedResourceCategoryId;

            ResourceCategoryOptions.Remove(option => option.Id != null);

            ResourceCategoryOptions.AddRange(ResourceCodeOptions.Where(option => option.Id.HasValue && option.Id != _selectedResourceCodeId));

            if(!ResourceCategoryOptions.Select(option => option.Id).Contains(currentSelectedId))
            {
                SelectedResourceCategoryId = null;
            }

            NotifyOfPropertyChange(() => SelectedResourceCategoryId);
        }

        /// <summary>
        /// Sends the selections to the service synchronously. Level 1 is left out of the level map,
        /// so it holds levels 2 to 10 keyed by their unique level number. Returns true only when
        /// the response has neither errors nor warnings; in that case both out values stay null.
        /// </summary>
        private bool Validate(out IEnumerable<string> errors, out IEnumerable<string> warnings)
        {
            errors = null;
            warnings = null;

            var levelCodes = LevelCodeOptions
                .Where(level => level.Level > 1)
                .ToDictionary(
                    keySelector: level => level.Level,
                    elementSelector: level => level.SelectedOptionId);

            var exportValidation = new CoinsExportValidationDto(
                SelectedCodeSetId,
                levelCodes,
                IncludeChildItems,
                SelectedItemCodeId,
                SelectedResourceCodeId,
                SelectedResourceCategoryId);

            var request = new ValidateProjectForExportToCoinsRequest()
            {
                ProjectId = _projectId,
                ValidationDto = exportValidation
            };

            var response = _projectManagementCommandService.ValidateProjectForExportToCoins(request);

            if(response.Errors.None() && response.Warnings.None()) { return true; }

            errors = response.Errors;
            warnings = response.Warnings;

            return false;
        }
        #endregion

        /// <summary>
        /// Its parameters match the constructor's first and last arguments, so whatever builds the
        /// view model through this delegate must provide the other dependencies itself.
        /// </summary>
        public delegate ExportToCoinsPopupViewModel Factory(Guid projectId, CoinsExportOptionsDto options);
    }
}
