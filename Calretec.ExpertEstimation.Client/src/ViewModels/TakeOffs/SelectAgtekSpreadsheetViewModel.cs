/*
 * Lets the user pick an AGTEK spreadsheet, check it and pass its take-off lines on to the rest of
 * the client. Browse opens a file dialog and runs the file through the import service and then the
 * transformer service. It stores either the resulting errors or the extracted take-off rows.
 * CanSelect stays false until a run ends with no errors. Select then turns the stored rows into
 * DTOs, publishes them in an ExecuteAgtekImportClientMessage and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using JetBrains.Annotations;
using Microsoft.Win32;
using Calretec.ExpertEstimation.Client.Models.AgtekImport;
using Calretec.ExpertEstimation.Client.Services.AgtekImport;
using Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;

public class SelectAgtekSpreadsheetViewModel : PopupViewModel
{
    private readonly IAgtekImportService _agtekImportService;
    private readonly IAgtekTransformerService _agtekTransformerService;

    /// <summary>
    /// Starts with a prompt rather than empty, so CanSelect is false before any file has been
    /// chosen.
    /// </summary>
    private IReadOnlyCollection<string> _validationErrors = new[] { "Please select a file to import." };
    private IReadOnlyCollection<AgtekTakeoffImportModel> _takeoffData;
    private bool _isValidFile;
    private string _filePath;

    public SelectAgtekSpreadsheetViewModel(IClientEventBroker clientEventBroker,
        IAgtekImportService agtekImportService, IAgtekTransformerService agtekTransformerService,
        ISecurityProvider securityProvider) : base(clientEventBroker, securityProvider)
    {
        DisplayName = "Import AGTEK Spreadsheet";
        _agtekImportService = agtekImportService;
        _agtekTransformerService = agtekTransformerService;
    }

    /// <summary>
    /// Adds window options to the base class's dynamic settings object: the popup shows in the
    /// taskbar, can be resized and is at least 400 wide.
    /// </summary>
    public override System.Dynamic.ExpandoObject GetPopUpViewSettings()
    {
        dynamic settings = base.GetPopUpViewSettings();
        settings.ShowInTaskbar = true;
        settings.ResizeMode = ResizeMode.CanResize;
        settings.MinWidth = 400;
        return settings;
    }

    /// <summary>
    /// By Caliburn.Micro convention this is the guard for the Select action; it needs the base
    /// IsValid check and an empty error list.
    /// </summary>
    [PublicAPI]
    public bool CanSelect => IsValid() && ValidationErrors.Count == 0;

    public IReadOnlyCollection<AgtekTakeoffImportModel> TakeoffData
    {
        get => _takeoffData;
        set
        {
            // Compares by reference, so a different collection with the same rows still raises a
            // notification.
            if (ReferenceEquals(_takeoffData, value))
                return;

            _takeoffData = value;
            NotifyOfPropertyChange();
        }
    }

    protected override void OnViewLoaded(object view)
    {
        base.OnViewLoaded(view);
        IsReady = true;
    }

    public IReadOnlyCollection<string> ValidationErrors
    {
        get => _validationErrors;
        set
        {
            if (ReferenceEquals(_validationErrors, value))
                return;

            _validationErrors = value;
            // CanSelect is derived from this list, so its binding is refreshed whenever the list
            // instance changes.
            NotifyOfPropertyChange(() => CanSelect);
            NotifyOfPropertyChange();
        }
    }

    public bool IsValidFile
    {
        get => _isValidFile;
        set
        {
            if (Equals(_isValidFile, value))
                return;

            _isValidFile = value;
            NotifyOfPropertyChange();
        }
    }

    public string FilePath
    {
        get => _filePath;
        set
        {
            if (string.Equals(_filePath, value, StringComparison.Ordinal))
                return;

            _filePath = value;
            NotifyOfPropertyChange();
        }
    }

    /// <summary>
    /// Clears the shown path first. If the dialog is cancelled the method returns early with the
    /// path empty, while errors and rows from the last attempt stay as they were.
    /// </summary>
    public void Browse()
    {
        ClearPreviousFileSelection();
        string selectedFilePath = OpenFileDialog();
        if (selectedFilePath == null)
            return;

        ProcessSelectedFile(selectedFilePath);
        NotifyFileProperties();
    }

    private void ClearPreviousFileSelection()
    {
        FilePath = null;
    }

    private string OpenFileDialog()
    {
        // Returns null when the dialog is cancelled.
        OpenFileDialog fileDialog = ImportAgtekTakeOffSetViewModel.CreateFileDialog();
        return fileDialog.ShowDialog() == true ? fileDialog.FileName : null;
    }

    /// <summary>
    /// The two stages stop at the first failure: the import service reads the file, then the
    /// transformer turns its data into take-off rows. On failure that stage's errors are shown and
    /// IsValidFile becomes false, but rows from an earlier successful run are kept.
    /// </summary>
    private void ProcessSelectedFile(string filePath)
    {
        FilePath = string.IsNullOrEmpty(filePath) ? string.Empty : filePath;

        AgtekImportResponse response = _agtekImportService.Import(filePath);

        if (!response.Success)
        {
            ValidationErrors = response.Errors;
            IsValidFile = false;
            return;
        }

        (bool Success, string[] ValidationErrors, IReadOnlyCollection<AgtekTakeoffImportModel> ExtractedTakeOffData)
            transformResult = _agtekTransformerService.TransformTakeoffSheet(response.Data, true);

        if (!transformResult.Success)
        {
            ValidationErrors = transformResult.ValidationErrors;
            IsValidFile = false;
            return;
        }

        // An empty error list is what makes CanSelect true, so it is set only after both stages
        // succeed.
        ValidationErrors = Array.Empty<string>();
        TakeoffData = transformResult.ExtractedTakeOffData;

        IsValidFile = true;
        NotifyFileProperties();
    }

    /// <summary>
    /// Raises notifications for all file-related properties together, including the derived
    /// CanSelect, even when their setters saw no change.
    /// </summary>
    private void NotifyFileProperties()
    {
        NotifyOfPropertyChange(() => FilePath);
        NotifyOfPropertyChange(() => ValidationErrors);
        NotifyOfPropertyChange(() => CanSelect);
        NotifyOfPropertyChange(() => IsValidFile);
    }

    /// <summary>
    /// Needs TakeoffData set by a successful import; each row becomes a DTO, and the popup closes
    /// marked as completed successfully.
    /// </summary>
    [PublicAPI]
    public IResult Select()
    {
        TakeOffLineDto[] takeOffLineDtos = TakeoffData.Select(item => item.ToDto(true)).ToArray();
        ClientEventBroker.PublishClientMessage(new ExecuteAgtekImportClientMessage(takeOffLineDtos));
        CompletedSuccessfully = true;
        return Close.Screen(this);
    }

    public delegate SelectAgtekSpreadsheetViewModel Factory();
}
