/*
 * Drives a modal where the user picks a spreadsheet, checks one named sheet against the row type
 * `TRow`, and on import remembers the folder the file came from. `Initialize` loads `Options` from
 * user settings, and `AssignOptionValues` puts the remembered folder into `FilePath` if that
 * folder still exists. `Browse` shows a file dialog; on acceptance it validates the chosen file,
 * which fills `SheetValidation`, `ValidationResult`, `DataRows` and `MappedRows`. `CanImport`
 * follows `ValidationResult`. `Import` writes the file's folder back into `Options`, stores them,
 * marks the screen completed and closes it.
 */
using FluentValidation.Results;
using Microsoft.Win32;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Windows;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals
{
  public abstract class ImportSelectFileViewModel<TRow> : ImportSelectFileViewModel
                where TRow : class, IExcelRow, new()
  {
    private FluentValidation.Results.ValidationResult _validationResult;
    private string _filePath;
    private ValidationResultNode _sheetValidation;
    private string[][] _dataRows;
    private TRow[] _mappedRows;

    /// <summary>
    /// Returned by `ValidationResult` until a sheet has been validated, so `CanImport` starts false
    /// and the user sees a prompt to select a file.
    /// </summary>
    protected static readonly ValidationResult DefaultValidationResult =
      new ValidationResult(new[] { new ValidationFailure("File", "Please select a file to import.") });

    protected readonly IUserSettingsProvider UserSettingsProvider;

    protected OptionsModel Options;

    protected ImportSelectFileViewModel(
      ISecurityProvider securityProvider,
      IClientEventBroker clientEventBroker,
      IUserSettingsProvider userSettingsProvider)
      : base(securityProvider, clientEventBroker) => UserSettingsProvider = userSettingsProvider;

    protected abstract string DialogTitle { get; }

    protected abstract string PreviousFolder { get; set; }

    public override string DisplayName => "Import Spreadsheet";
    public virtual string FilePathText => "Import Spreadsheet";
    public virtual string SheetName => "Sheet1";
    public virtual string ImportButtonTooltipErrorMessage => "Please fix errors before updating";

    public string FilePath
    {
      get => _filePath;
      set
      {
        // Ordinal comparison avoids a change notification when the same path is assigned again,
        // for example when the same file is picked twice.
        if (string.Equals(_filePath, value, StringComparison.Ordinal)) return;

        _filePath = value;
        NotifyOfPropertyChange();
      }
    }
    /// <summary>
    /// Has no setter of its own, so the `ValidationResult` setter raises its change notification.
    /// </summary>
    public bool CanImport => ValidationResult.IsValid;

    public override ExpandoObject GetPopUpViewSettings()
    {
      dynamic windowSettings = base.GetPopUpViewSettings();
      windowSettings.ShowInTaskbar = true;
      windowSettings.ResizeMode = ResizeMode.NoResize;
      windowSettings.Height = 210f;
      windowSettings.MinHeight = 210f;
      windowSettings.Width = 500f;
      windowSettings.MinWidth = 500f;
      return (ExpandoObject)windowSettings;
    }

    public FluentValidation.Results.ValidationResult ValidationResult
    {
      // The getter never returns null; before `Browse` validates a file it yields
      // `DefaultValidationResult`.
      get => _validationResult ?? DefaultValidationResult;
      set
      {
        // Compares references, so a new result object with identical failures still raises
        // notifications.
        if (_validationResult == value) return;

        _validationResult = value;
        NotifyOfPropertyChange(nameof(CanImport));
        NotifyOfPropertyChange();
      }
    }
    public ValidationResultNode SheetValidation
    {
      get => _sheetValidation;
      private set
      {
        if (_sheetValidation == value) return;

        _sheetValidation = value;
        NotifyOfPropertyChange();
      }
    }
    public string[][] DataRows
    {
      get => _dataRows;
      private set
      {
        if (Equals(_dataRows, value)) return;

        _dataRows = value;
        NotifyOfPropertyChange();
      }
    }
    public TRow[] MappedRows
    {
      get => _mappedRows;
      private set
      {
        if (Equals(_mappedRows, value)) return;

        _mappedRows = value;
        NotifyOfPropertyChange();
      }
    }

    public override IEnumerable<Caliburn.Micro.IResult> Initialize()
    {
      Options = UserSettingsProvider.GetSetting((UserSettingsModel m) => m.Options);
      AssignOptionValues();
      return base.Initialize();
    }

    public void Browse()
    {
      var ofd = new OpenFileDialog
      {
        Title = DialogTitle,
        CheckFileExists = true,
        DefaultExt = ".xlsx",
        Filter = CommonConstants.ExcelFileTypeFilterTemplate
      };

      // `ShowDialog` returns bool?, and only an explicit false (cancel) is skipped; a null result
      // would also be treated as accepted.
      if (ofd.ShowDialog() != false)
      {
        FilePath = ofd.FileName;
        // Must follow the assignment because `ValidateFilePath` reads `FilePath`.
        ValidateFilePath();
      }
    }

    public Caliburn.Micro.IResult Import()
    {
      // Runs before storing so the saved `Options` hold the folder of the imported file.
      UpdateOptionValues();
      UserSettingsProvider.StoreSetting((UserSettingsModel s) => s.Options, Options);

      CompletedSuccessfully = true;
      return Close.Screen(this);
    }

    protected override void OnViewLoaded(object view)
    {
      base.OnViewLoaded(view);
      IsReady = true;
    }

    protected virtual void AssignOptionValues()
    {
      var previousFolder = PreviousFolder;
      // Only an existing folder is copied; a remembered folder that no longer exists leaves
      // `FilePath` unchanged.
      if (Directory.Exists(previousFolder)) FilePath = previousFolder;
    }

    protected virtual void UpdateOptionValues()
    {
      // For `C:\Data\rates.xlsx` this gives `C:\Data`. If `FilePath` still holds just the folder
      // set by `AssignOptionValues`, it gives that folder's parent. A null `FilePath` gives null,
      // `Directory.Exists` is false, and `PreviousFolder` is kept.
      var previousFolder = Path.GetDirectoryName(FilePath);
      if (Directory.Exists(previousFolder)) PreviousFolder = previousFolder;
    }

    protected virtual void ValidateFilePath()
    {
      // The importer is disposed as soon as the sheet has been read and validated.
      using (var importer = new ExcelImporter())
      {
        importer.OpenReadOnly(FilePath);

        // The validation tree and both row arrays come from the single sheet named by `SheetName`,
        // which defaults to `Sheet1`.
        SheetValidation = importer.ValidateSheet<TRow>(SheetName, out var dataRows, out var mappedRows);
        ValidationResult = SheetValidation.ValidationResult;
        DataRows = dataRows;
        MappedRows = mappedRows;
        NotifyOfPropertyChange(() => ValidationResult);
      }
    }
  }
}
