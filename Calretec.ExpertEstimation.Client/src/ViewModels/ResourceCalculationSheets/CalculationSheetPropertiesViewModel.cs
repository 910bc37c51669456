using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets
{
    /// <summary>
    /// The properties pane of a resource calculation sheet: the formula of the selected line (the
    /// view's formula panel), shown when exactly one line is selected, with its description and
    /// result.
    /// </summary>
    public class CalculationSheetPropertiesViewModel : PropertiesViewModelBase<LineViewModel>
    {
        public delegate CalculationSheetPropertiesViewModel Factory(Guid lockScope);

        public CalculationSheetPropertiesViewModel(Guid lockScope, IClientEventBroker clientEventBroker)
            : base(lockScope, clientEventBroker)
        {
        }

        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        public LineViewModel Line { get; private set; }

        public string Formula => Line?.Formula;

        public string Description => Line?.Description;

        public decimal? Total => Line?.Total;

        /// <summary>
        /// The formula panel is shown for a single selected line only.
        /// </summary>
        public bool IsFormulaVisible => Line != null;

        protected override void RefreshData()
        {
            Line = Items.Count == 1 ? Items.First() : null;
            NotifyOfPropertyChange(string.Empty);
        }
    }
}
