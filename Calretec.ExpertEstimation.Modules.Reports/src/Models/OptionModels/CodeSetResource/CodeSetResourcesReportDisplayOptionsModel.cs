using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetResource;

/// <summary>
/// Options for the code set resources report: which resource types to show and which code set to
/// run on.
/// </summary>
public class CodeSetResourcesReportDisplayOptionsModel : ReportDisplayOptionsModel
{
    #region Fields

    private bool showOtherResources;
    private bool showSubcontractResources;
    private bool showPlantResources;
    private bool showMaterialResources;
    private bool showLabourResources;
    private Guid? selectedItemId;

    #endregion Fields

    #region Constructors

    public CodeSetResourcesReportDisplayOptionsModel()
    {
        // Every resource type starts visible, so a new report shows all resources until the user
        // turns some off.
        ShowLabourResources = true;
        ShowMaterialResources = true;
        ShowPlantResources = true;
        ShowSubcontractResources = true;
        ShowOtherResources = true;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Should the report show the Other resources applicable to this estimate
    /// </summary>
    public bool ShowOtherResources
    {
        get { return showOtherResources; }
        set
        {
            // Each setter returns early on an unchanged value, so bindings are only notified of
            // real changes.
            if (Equals(showOtherResources, value))
            {
                return;
            }

            showOtherResources = value;

            NotifyOfPropertyChange(nameof(ShowOtherResources));
        }
    }

    /// <summary>
    /// Should the report show the Subcontract resources applicable to this estimate
    /// </summary>
    public bool ShowSubcontractResources
    {
        get { return showSubcontractResources; }
        set
        {
            if (Equals(showSubcontractResources, value))
            {
                return;
            }

            showSubcontractResources = value;

            NotifyOfPropertyChange(nameof(ShowSubcontractResources));
        }
    }

    /// <summary>
    /// Should the report show the Plant resources applicable to this estimate
    /// </summary>
    public bool ShowPlantResources
    {
        get { return showPlantResources; }
        set
        {
            if (Equals(showPlantResources, value))
            {
                return;
            }

            showPlantResources = value;

            NotifyOfPropertyChange(nameof(ShowPlantResources));
        }
    }

    /// <summary>
    /// Should the report show the Material resources applicable to this estimate
    /// </summary>
    public bool ShowMaterialResources
    {
        get { return showMaterialResources; }
        set
        {
            if (Equals(showMaterialResources, value))
            {
                return;
            }

            showMaterialResources = value;

            NotifyOfPropertyChange(nameof(ShowMaterialResources));
        }
    }

    /// <summary>
    /// Should the report show the Labour resources applicable to this estimate
    /// </summary>
    public bool ShowLabourResources
    {
        get { return showLabourResources; }
        set
        {
            if (Equals(showLabourResources, value))
            {
                return;
            }

            showLabourResources = value;

            NotifyOfPropertyChange(nameof(ShowLabourResources));
        }
    }

    /// <summary>
    /// The code set to run the report on
    /// </summary>
    public Guid? SelectedItemId
    {
        get { return selectedItemId; }
        set
        {
            if (Nullable.Equals(selectedItemId, value))
            {
                return;
            }

            selectedItemId = value;

            NotifyOfPropertyChange(nameof(SelectedItemId));
        }
    }

    #endregion Properties
}
