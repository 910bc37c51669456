/*
 * A popup view model that edits the primary and secondary colours of a group of project analysis
 * summary items all at once. Each column property reads through SameOrDefault over every item,
 * with DefaultTransparent as the fallback, and writing to it pushes the value into every item
 * straight away. Save adds no extra write of its own. The two ApplyAll properties write one colour
 * into every column of every item through SetItemsPrimaryColours and SetItemsSecondaryColours.
 * When a primary colour is set and its secondary partner reads as transparent, the secondary is
 * given the same colour. ResetColours clears every column back to DefaultTransparent.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.Project
{
  public sealed class SummaryItemColourOptionsViewModel : PopupViewModel
  {
    /// <summary>
    /// Builds the popup from the items to edit alone. The broker and security provider constructor
    /// arguments are not part of this signature.
    /// </summary>
    public delegate SummaryItemColourOptionsViewModel Factory(IEnumerable<ProjectAnalysisSummaryItemViewModel> items);

    /// <summary>
    /// Every getter and setter enumerates this sequence again. If it is a deferred LINQ query, the
    /// query is re-run on each access.
    /// </summary>
    private readonly IEnumerable<ProjectAnalysisSummaryItemViewModel> _items;

    /// <summary>
    /// Colour shown by the apply-all pickers. It stays Transparent unless the constructor finds
    /// that all items share one colour for that side.
    /// </summary>
    private Color _applyAllPrimaryColour = Colors.Transparent;
    private Color _applyAllSecondaryColour = Colors.Transparent;

    public SummaryItemColourOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
      IEnumerable<ProjectAnalysisSummaryItemViewModel> items) : base(clientEventBroker, securityProvider)
    {
      _items = items;
      IsReady = true;

      // First() throws InvalidOperationException on an empty sequence, so at least one item is
      // required. The first item's Name colours are the candidate shared colours.
      var firstPrimaryColour = items.First().NamePrimaryColour;
      var firstSecondaryColour = items.First().NameSecondaryColour;
      // Every item is asked whether all its primary columns equal the candidate. Example: two
      // items with every primary column red start the picker at red. If one item's Labour primary
      // is blue, the picker stays Transparent.
      if (_items.All(item => item.AreAllPrimaryColoursEqual(firstPrimaryColour)))
        _applyAllPrimaryColour = firstPrimaryColour;
      if (_items.All(item => item.AreAllSecondaryColoursEqual(firstSecondaryColour)))
        _applyAllSecondaryColour = firstSecondaryColour;
    }

    public override string DisplayName => "Project Analysis Colour Options";

    public IResult Save()
    {
      // Only flags success and closes. The colours were already written into the items by the
      // setters as each change was made.
      CompletedSuccessfully = true;
      return Close.Screen(this);
    }

    public void ResetColours()
    {
      // Clears all eleven columns on every item for both sides, then resets the picker fields
      // directly. Writing the fields directly means the setters' equality guard and
      // secondary-follow rule do not run.
      SetItemsPrimaryColours(CommonConstants.DefaultTransparent);
      SetItemsSecondaryColours(CommonConstants.DefaultTransparent);
      _applyAllPrimaryColour = CommonConstants.DefaultTransparent;
      _applyAllSecondaryColour = CommonConstants.DefaultTransparent;
      // A null property name tells WPF binding that every property changed, so all row getters are
      // re-read from the items.
      NotifyOfPropertyChange(null);
    }

    #region Group colour options

    public Color ApplyAllPrimaryColour
    {
      get { return _applyAllPrimaryColour; }
      set
      {
        // The guard avoids rewriting every item and raising notifications when the picker sends
        // back the current value.
        if (Equals(_applyAllPrimaryColour, value)) return;

        _applyAllPrimaryColour = value;
        NotifyOfPropertyChange(nameof(ApplyAllPrimaryColour));

        // Overwrites every primary column of every item, including any colours set per row.
        SetItemsPrimaryColours(value);
        // The secondaries follow the primary only while every item reports all its secondary
        // columns as DefaultTransparent. Example: fresh items with no secondaries set, then
        // picking red, leaves both sides red. If any single secondary has a colour, only the
        // primaries change.
        if (_items.All(item => item.AreAllSecondaryColoursEqual(CommonConstants.DefaultTransparent)))
        {
          SetItemsSecondaryColours(value);
          _applyAllSecondaryColour = value;
        }
        // Every row column has changed, so all bindings are refreshed, not just this picker.
        NotifyOfPropertyChange(null);
      }
    }

    public Color ApplyAllSecondaryColour
    {
      get { return _applyAllSecondaryColour; }
      set
      {
        if (Equals(_applyAllSecondaryColour, value)) return;

        _applyAllSecondaryColour = value;
        NotifyOfPropertyChange(nameof(ApplyAllSecondaryColour));

        // Unlike the primary picker, this setter never touches the primary columns.
        SetItemsSecondaryColours(value);
        NotifyOfPropertyChange(null);
      }
    }

    #endregion

    #region Colour rows

    public Color NamePrimaryColour
    {
      // The row shows one value for the whole group. When SameOrDefault cannot supply a shared
      // value, DefaultTransparent is the fallback.
      get { return _items.SameOrDefault(i => i.NamePrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        // The guard compares against the aggregated getter rather than any single item, so the
        // check covers the group as a whole.
        if (Equals(NamePrimaryColour, value)) return;

        // Writes the colour into this column on every item. ForEach is the project's IEnumerable
        // extension.
        _items.ForEach(i => i.NamePrimaryColour = value);
        // The secondary is assigned through its own property, so its setter writes to all items
        // and raises its own notification. Example: setting Name primary to green while Name
        // secondary reads transparent makes both green.
        if (NameSecondaryColour == CommonConstants.DefaultTransparent)
          NameSecondaryColour = value;
        // Only this row is notified. The ApplyAll picker values are not recalculated here.
        NotifyOfPropertyChange(nameof(NamePrimaryColour));
      }
    }

    public Color NameSecondaryColour
    {
      get { return _items.SameOrDefault(i => i.NameSecondaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(NameSecondaryColour, value)) return;

        // Changing a secondary never changes the matching primary.
        _items.ForEach(i => i.NameSecondaryColour = value);
        NotifyOfPropertyChange(nameof(NameSecondaryColour));
      }
    }

    /// <summary>
    /// Labour row, following the same pattern as the Name row: a primary, plus a secondary that
    /// follows it while transparent.
    /// </summary>
    public Color LabourPrimaryColour
    {
      get { return _items.SameOrDefault(i => i.LabourPrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(LabourPrimaryColour, value)) return;

        _items.ForEach(i => i.LabourPrimaryColour = value);
        if (LabourSecondaryColour == CommonConstants.DefaultTransparent)
          LabourSecondaryColour = value;
        NotifyOfPropertyChange(nameof(LabourPrimaryColour));
      }
    }

    public Color LabourSecondaryColour
    {
      get { return _items.SameOrDefault(i => i.LabourSecondaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(LabourSecondaryColour, value)) return;

        _items.ForEach(i => i.LabourSecondaryColour = value);
        NotifyOfPropertyChange(nameof(LabourSecondaryColour));
      }
    }

    /// <summary>
    /// Material row, with the same primary and secondary pairing.
    /// </summary>
    public Color MaterialPrimaryColour
    {
      get { return _items.SameOrDefault(i => i.MaterialPrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(MaterialPrimaryColour, value)) return;

        _items.ForEach(i => i.MaterialPrimaryColour = value);
        if (MaterialSecondaryColour == CommonConstants.DefaultTransparent)
          MaterialSecondaryColour = value;
        NotifyOfPropertyChange(nameof(MaterialPrimaryColour));
      }
    }

    public Color MaterialSecondaryColour
    {
      get { return _items.SameOrDefault(i => i.MaterialSecondaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(MaterialSecondaryColour, value)) return;

        _items.ForEach(i => i.MaterialSecondaryColour = value);
        NotifyOfPropertyChange(nameof(MaterialSecondaryColour));
      }
    }

    /// <summary>
    /// Plant row, with the same primary and secondary pairing.
    /// </summary>
    public Color PlantPrimaryColour
    {
      get { return _items.SameOrDefault(i => i.PlantPrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(PlantPrimaryColour, value)) return;

        _items.ForEach(i => i.PlantPrimaryColour = value);
        if (PlantSecondaryColour == CommonConstants.DefaultTransparent)
          PlantSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PlantPrimaryColour));
      }
    }

    public Color PlantSecondaryColour
    {
      get { return _items.SameOrDefault(i => i.PlantSecondaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(PlantSecondaryColour, value)) return;

        _items.ForEach(i => i.PlantSecondaryColour = value);
        NotifyOfPropertyChange(nameof(PlantSecondaryColour));
      }
    }

    /// <summary>
    /// Subcontract row, with the same primary and secondary pairing.
    /// </summary>
    public Color SubcontractPrimaryColour
    {
      get { return _items.SameOrDefault(i => i.SubcontractPrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(SubcontractPrimaryColour, value)) return;

        _items.ForEach(i => i.SubcontractPrimaryColour = value);
        if (SubcontractSecondaryColour == CommonConstants.DefaultTransparent)
          SubcontractSecondaryColour = value;
        NotifyOfPropertyChange(nameof(SubcontractPrimaryColour));
      }
    }

    public Color SubcontractSecondaryColour
    {
      get { return _items.SameOrDefault(i => i.SubcontractSecondaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(SubcontractSecondaryColour, value)) return;

        _items.ForEach(i => i.SubcontractSecondaryColour = value);
        NotifyOfPropertyChange(nameof(SubcontractSecondaryColour));
      }
    }

    /// <summary>
    /// Other row, with the same primary and secondary pairing.
    /// </summary>
    public Color OtherPrimaryColour
    {
      get { return _items.SameOrDefault(i => i.OtherPrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(OtherPrimaryColour, value)) return;

        _items.ForEach(i => i.OtherPrimaryColour = value);
        if (OtherSecondaryColour == CommonConstants.DefaultTransparent)
          OtherSecondaryColour = value;
        NotifyOfPropertyChange(nameof(OtherPrimaryColour));
      }
    }

    public Color OtherSecondaryColour
    {
      get { return _items.SameOrDefault(i => i.OtherSecondaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(OtherSecondaryColour, value)) return;

        _items.ForEach(i => i.OtherSecondaryColour = value);
        NotifyOfPropertyChange(nameof(OtherSecondaryColour));
      }
    }

    /// <summary>
    /// Total row, with the same primary and secondary pairing.
    /// </summary>
    public Color TotalPrimaryColour
    {
      get { return _items.SameOrDefault(i => i.TotalPrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(TotalPrimaryColour, value)) return;

        _items.ForEach(i => i.TotalPrimaryColour = value);
        if (TotalSecondaryColour == CommonConstants.DefaultTransparent)
          TotalSecondaryColour = value;
        NotifyOfPropertyChange(nameof(TotalPrimaryColour));
      }
    }

    public Color TotalSecondaryColour
    {
      get { return _items.SameOrDefault(i => i.TotalSecondaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(TotalSecondaryColour, value)) return;

        _items.ForEach(i => i.TotalSecondaryColour = value);
        NotifyOfPropertyChange(nameof(TotalSecondaryColour));
      }
    }

    /// <summary>
    /// Percent of direct total row. Its getter is the same SameOrDefault aggregate, only laid out
    /// over several lines.
    /// </summary>
    public Color PercentDirectTotalPrimaryColour
    {
      get
      {
        return _items.SameOrDefault(i => i.PercentDirectTotalPrimaryColour, CommonConstants.DefaultTransparent);
      }
      set
      {
        if (Equals(PercentDirectTotalPrimaryColour, value)) return;

        _items.ForEach(i => i.PercentDirectTotalPrimaryColour = value);
        // This secondary follows the primary only while the aggregated secondary reads
        // DefaultTransparent.
        if (PercentDirectTotalSecondaryColour == CommonConstants.DefaultTransparent)
          PercentDirectTotalSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PercentDirectTotalPrimaryColour));
      }
    }

    public Color PercentDirectTotalSecondaryColour
    {
      get
      {
        return _items.SameOrDefault(i => i.PercentDirectTotalSecondaryColour, CommonConstants.DefaultTransparent);
      }
      set
      {
        if (Equals(PercentDirectTotalSecondaryColour, value)) return;

        _items.ForEach(i => i.PercentDirectTotalSecondaryColour = value);
        NotifyOfPropertyChange(nameof(PercentDirectTotalSecondaryColour));
      }
    }

    /// <summary>
    /// Percent of total cost row, with the same primary and secondary pairing.
    /// </summary>
    public Color PercentTotalCostPrimaryColour
    {
      get { return _items.SameOrDefault(i => i.PercentTotalCostPrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(PercentTotalCostPrimaryColour, value)) return;

        _items.ForEach(i => i.PercentTotalCostPrimaryColour = value);
        if (PercentTotalCostSecondaryColour == CommonConstants.DefaultTransparent)
          PercentTotalCostSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PercentTotalCostPrimaryColour));
      }
    }

    public Color PercentTotalCostSecondaryColour
    {
      get
      {
        return _items.SameOrDefault(i => i.PercentTotalCostSecondaryColour, CommonConstants.DefaultTransparent);
      }
      set
      {
        if (Equals(PercentTotalCostSecondaryColour, value)) return;

        _items.ForEach(i => i.PercentTotalCostSecondaryColour = value);
        NotifyOfPropertyChange(nameof(PercentTotalCostSecondaryColour));
      }
    }

    /// <summary>
    /// Percent of contract value row, with the same primary and secondary pairing.
    /// </summary>
    public Color PercentContractValuePrimaryColour
    {
      get
      {
        return _items.SameOrDefault(i => i.PercentContractValuePrimaryColour, CommonConstants.DefaultTransparent);
      }
      set
      {
        if (Equals(PercentContractValuePrimaryColour, value)) return;

        _items.ForEach(i => i.PercentContractValuePrimaryColour = value);
        if (PercentContractValueSecondaryColour == CommonConstants.DefaultTransparent)
          PercentContractValueSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PercentContractValuePrimaryColour));
      }
    }

    public Color PercentContractValueSecondaryColour
    {
      get
      {
        return _items.SameOrDefault(i => i.PercentContractValueSecondaryColour, CommonConstants.DefaultTransparent);
      }
      set
      {
        if (Equals(PercentContractValueSecondaryColour, value)) return;

        _items.ForEach(i => i.PercentContractValueSecondaryColour = value);
        NotifyOfPropertyChange(nameof(PercentContractValueSecondaryColour));
      }
    }
    
    /// <summary>
    /// Percent of parent value row, the last of the eleven column pairs.
    /// </summary>
    public Color PercentParentValuePrimaryColour
    {
      get { return _items.SameOrDefault(i => i.PercentParentValuePrimaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(PercentParentValuePrimaryColour, value)) return;

        _items.ForEach(i => i.PercentParentValuePrimaryColour = value);
        if (PercentParentValueSecondaryColour == CommonConstants.DefaultTransparent)
          PercentParentValueSecondaryColour = value;
        NotifyOfPropertyChange(nameof(PercentParentValuePrimaryColour));
      }
    }

    public Color PercentParentValueSecondaryColour
    {
      get { return _items.SameOrDefault(i => i.PercentParentValueSecondaryColour, CommonConstants.DefaultTransparent); }
      set
      {
        if (Equals(PercentParentValueSecondaryColour, value)) return;

        _items.ForEach(i => i.PercentParentValueSecondaryColour = value);
        NotifyOfPropertyChange(nameof(PercentParentValueSecondaryColour));
      }
    }

    #endregion

    /// <summary>
    /// Writes one colour into all eleven primary columns of each item and raises no notification on
    /// this view model. Callers must refresh bindings afterwards, as ApplyAllPrimaryColour and
    /// ResetColours do with a null property name. The column list here must match the row
    /// properties above, or the new columns are missed.
    /// </summary>
    private void SetItemsPrimaryColours(Color primaryColour)
    {
      foreach (var item in _items)
      {
        item.NamePrimaryColour = primaryColour;
        item.LabourPrimaryColour = primaryColour;
        item.MaterialPrimaryColour = primaryColour;
        item.PlantPrimaryColour = primaryColour;
        item.SubcontractPrimaryColour = primaryColour;
        item.OtherPrimaryColour = primaryColour;
        item.TotalPrimaryColour = primaryColour;
        item.PercentDirectTotalPrimaryColour = primaryColour;
        item.PercentTotalCostPrimaryColour = primaryColour;
        item.PercentContractValuePrimaryColour = primaryColour;
        item.PercentParentValuePrimaryColour = primaryColour;
      }
    }

    /// <summary>
    /// Secondary counterpart of SetItemsPrimaryColours. It covers the same eleven columns and
    /// likewise leaves notification to the caller.
    /// </summary>
    private void SetItemsSecondaryColours(Color secondaryColour)
    {
      foreach (var item in _items)
      {
        item.NameSecondaryColour = secondaryColour;
        item.LabourSecondaryColour = secondaryColour;
        item.MaterialSecondaryColour = secondaryColour;
        item.PlantSecondaryColour = secondaryColour;
        item.SubcontractSecondaryColour = secondaryColour;
        item.OtherSecondaryColour = secondaryColour;
        item.TotalSecondaryColour = secondaryColour;
        item.PercentDirectTotalSecondaryColour = secondaryColour;
        item.PercentTotalCostSecondaryColour = secondaryColour;
        item.PercentContractValueSecondaryColour = secondaryColour;
        item.PercentParentValueSecondaryColour = secondaryColour;
      }
    }
  }
}
