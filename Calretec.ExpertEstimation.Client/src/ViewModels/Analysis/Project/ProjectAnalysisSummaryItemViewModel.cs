/*
 * Adapts one project analysis row's cell colour configuration for binding. Each of the eleven
 * columns, from Name to Percent Parent Value, has a primary and a secondary colour property that
 * reads from, and writes straight into, the wrapped configuration object. A write is skipped when
 * the new colour matches the value read, so notifications fire only on real changes. Two query
 * methods test whether every primary colour, or every secondary colour, equals one given colour.
 */
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using Calretec.ExpertEstimation.Constants;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.Project
{
  /// <summary>
  /// One summary item (row) of the project analysis with the colours of its cells. The colours are
  /// read from and written into the item's stored colour configuration; an unset colour reads as
  /// the default transparent colour.
  /// </summary>
  public class ProjectAnalysisSummaryItemViewModel : PropertyChangedBaseEx
  {
    /// <summary>
    /// Held by reference and written to directly. The view model keeps no colour copies of its own,
    /// so every read reflects the model's current values and every accepted write lands in the
    /// object given to the constructor.
    /// </summary>
    private readonly ProjectAnalysisItemCellColourConfigurationModel _colours;

    /// <summary>
    /// The configuration is stored as given, with no null check, so a null model would make the
    /// first colour read or write throw.
    /// </summary>
    public ProjectAnalysisSummaryItemViewModel(ProjectAnalysisItemCellColourConfigurationModel colours)
    {
      _colours = colours;
    }

    /// <summary>
    /// All twenty-two colour properties follow this pattern: a nullable model value read through
    /// ??, and a guarded write with a named notification.
    /// </summary>
    public Color NamePrimaryColour
    {
      get => _colours.NamePrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        // The guard compares with the getter's value, not the stored one. Example:
        // NamePrimaryColour stored as null reads as DefaultTransparent, so setting
        // DefaultTransparent returns here, the model stays null and no change is raised. Any other
        // colour is stored and notified.
        if (Equals(NamePrimaryColour, value)) return;
        // Only non-null values are written here, so a colour once set cannot be made unset again
        // through this property. Setting DefaultTransparent over a stored colour stores
        // DefaultTransparent itself.
        _colours.NamePrimaryColour = value;
        // Raised after the model is updated, so a handler that reads the property sees the new
        // colour.
        NotifyOfPropertyChange(nameof(NamePrimaryColour));
      }
    }

    /// <summary>
    /// Secondary colours use the same guard as the primaries, and each of the two is stored
    /// independently in the model.
    /// </summary>
    public Color NameSecondaryColour
    {
      get => _colours.NameSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(NameSecondaryColour, value)) return;
        _colours.NameSecondaryColour = value;
        NotifyOfPropertyChange(nameof(NameSecondaryColour));
      }
    }

    /// <summary>
    /// Same read default and write guard as the Name pair. The Labour, Material, Plant, Subcontract
    /// and Other pairs differ only in the model property they use.
    /// </summary>
    public Color LabourPrimaryColour
    {
      get => _colours.LabourPrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(LabourPrimaryColour, value)) return;
        _colours.LabourPrimaryColour = value;
        NotifyOfPropertyChange(nameof(LabourPrimaryColour));
      }
    }

    public Color LabourSecondaryColour
    {
      get => _colours.LabourSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(LabourSecondaryColour, value)) return;
        _colours.LabourSecondaryColour = value;
        NotifyOfPropertyChange(nameof(LabourSecondaryColour));
      }
    }

    public Color MaterialPrimaryColour
    {
      get => _colours.MaterialPrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(MaterialPrimaryColour, value)) return;
        _colours.MaterialPrimaryColour = value;
        NotifyOfPropertyChange(nameof(MaterialPrimaryColour));
      }
    }

    public Color MaterialSecondaryColour
    {
      get => _colours.MaterialSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(MaterialSecondaryColour, value)) return;
        _colours.MaterialSecondaryColour = value;
        NotifyOfPropertyChange(nameof(MaterialSecondaryColour));
      }
    }

    public Color PlantPrimaryColour
    {
      get => _colours.PlantPrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PlantPrimaryColour, value)) return;
        _colours.PlantPrimaryColour = value;
        NotifyOfPropertyChange(nameof(PlantPrimaryColour));
      }
    }

    public Color PlantSecondaryColour
    {
      get => _colours.PlantSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PlantSecondaryColour, value)) return;
        _colours.PlantSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PlantSecondaryColour));
      }
    }

    public Color SubcontractPrimaryColour
    {
      get => _colours.SubcontractPrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(SubcontractPrimaryColour, value)) return;
        _colours.SubcontractPrimaryColour = value;
        NotifyOfPropertyChange(nameof(SubcontractPrimaryColour));
      }
    }

    public Color SubcontractSecondaryColour
    {
      get => _colours.SubcontractSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(SubcontractSecondaryColour, value)) return;
        _colours.SubcontractSecondaryColour = value;
        NotifyOfPropertyChange(nameof(SubcontractSecondaryColour));
      }
    }

    public Color OtherPrimaryColour
    {
      get => _colours.OtherPrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(OtherPrimaryColour, value)) return;
        _colours.OtherPrimaryColour = value;
        NotifyOfPropertyChange(nameof(OtherPrimaryColour));
      }
    }

    public Color OtherSecondaryColour
    {
      get => _colours.OtherSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(OtherSecondaryColour, value)) return;
        _colours.OtherSecondaryColour = value;
        NotifyOfPropertyChange(nameof(OtherSecondaryColour));
      }
    }

    /// <summary>
    /// Total is handled exactly like the cost-type columns; nothing here derives its colour from
    /// the columns before it.
    /// </summary>
    public Color TotalPrimaryColour
    {
      get => _colours.TotalPrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(TotalPrimaryColour, value)) return;
        _colours.TotalPrimaryColour = value;
        NotifyOfPropertyChange(nameof(TotalPrimaryColour));
      }
    }

    public Color TotalSecondaryColour
    {
      get => _colours.TotalSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(TotalSecondaryColour, value)) return;
        _colours.TotalSecondaryColour = value;
        NotifyOfPropertyChange(nameof(TotalSecondaryColour));
      }
    }

    /// <summary>
    /// The four percentage column pairs follow the same pattern and are each counted in both AreAll
    /// checks.
    /// </summary>
    public Color PercentDirectTotalPrimaryColour
    {
      get => _colours.PercentDirectTotalPrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PercentDirectTotalPrimaryColour, value)) return;
        _colours.PercentDirectTotalPrimaryColour = value;
        NotifyOfPropertyChange(nameof(PercentDirectTotalPrimaryColour));
      }
    }

    public Color PercentDirectTotalSecondaryColour
    {
      get => _colours.PercentDirectTotalSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PercentDirectTotalSecondaryColour, value)) return;
        _colours.PercentDirectTotalSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PercentDirectTotalSecondaryColour));
      }
    }

    public Color PercentTotalCostPrimaryColour
    {
      get => _colours.PercentTotalCostPrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PercentTotalCostPrimaryColour, value)) return;
        _colours.PercentTotalCostPrimaryColour = value;
        NotifyOfPropertyChange(nameof(PercentTotalCostPrimaryColour));
      }
    }

    public Color PercentTotalCostSecondaryColour
    {
      get => _colours.PercentTotalCostSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PercentTotalCostSecondaryColour, value)) return;
        _colours.PercentTotalCostSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PercentTotalCostSecondaryColour));
      }
    }

    public Color PercentContractValuePrimaryColour
    {
      get => _colours.PercentContractValuePrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PercentContractValuePrimaryColour, value)) return;
        _colours.PercentContractValuePrimaryColour = value;
        NotifyOfPropertyChange(nameof(PercentContractValuePrimaryColour));
      }
    }

    public Color PercentContractValueSecondaryColour
    {
      get => _colours.PercentContractValueSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PercentContractValueSecondaryColour, value)) return;
        _colours.PercentContractValueSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PercentContractValueSecondaryColour));
      }
    }

    /// <summary>
    /// This is the last column pair. A column added to the model needs a property pair here and an
    /// entry in both arrays below, or the AreAll checks ignore it.
    /// </summary>
    public Color PercentParentValuePrimaryColour
    {
      get => _colours.PercentParentValuePrimaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PercentParentValuePrimaryColour, value)) return;
        _colours.PercentParentValuePrimaryColour = value;
        NotifyOfPropertyChange(nameof(PercentParentValuePrimaryColour));
      }
    }

    public Color PercentParentValueSecondaryColour
    {
      get => _colours.PercentParentValueSecondaryColour ?? CommonConstants.DefaultTransparent;
      set
      {
        if (Equals(PercentParentValueSecondaryColour, value)) return;
        _colours.PercentParentValueSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PercentParentValueSecondaryColour));
      }
    }

    /// <summary>
    /// True when the primary colour of every column equals the given colour.
    /// </summary>
    public bool AreAllPrimaryColoursEqual(Color colour)
    {
      // Compares the eleven effective colours, so unset colours count as DefaultTransparent.
      // Example: on a fresh item with every primary colour null, the check gives true for
      // DefaultTransparent and false for any other colour. Setting only LabourPrimaryColour to
      // another colour then makes the DefaultTransparent check false.
      return new[]
      {
        NamePrimaryColour,
        LabourPrimaryColour,
        MaterialPrimaryColour,
        PlantPrimaryColour,
        SubcontractPrimaryColour,
        OtherPrimaryColour,
        TotalPrimaryColour,
        PercentDirectTotalPrimaryColour,
        PercentTotalCostPrimaryColour,
        PercentContractValuePrimaryColour,
        PercentParentValuePrimaryColour
      }.All(c => c == colour);
    }

    /// <summary>
    /// True when the secondary colour of every column equals the given colour.
    /// </summary>
    public bool AreAllSecondaryColoursEqual(Color colour)
    {
      // Mirrors the primary check over the same eleven columns; primary and secondary colours are
      // never compared with each other.
      return new[]
      {
        NameSecondaryColour,
        LabourSecondaryColour,
        MaterialSecondaryColour,
        PlantSecondaryColour,
        SubcontractSecondaryColour,
        OtherSecondaryColour,
        TotalSecondaryColour,
        PercentDirectTotalSecondaryColour,
        PercentTotalCostSecondaryColour,
        PercentContractValueSecondaryColour,
        PercentParentValueSecondaryColour
      }.All(c => c == colour);
    }
  }
}
