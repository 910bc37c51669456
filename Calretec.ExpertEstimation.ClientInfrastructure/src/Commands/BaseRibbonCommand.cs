/*
 * An abstract base for ribbon commands that fixes their display settings at construction and
 * exposes them read-only: name, sort order, key tip, menu visibility, tooltip and ribbon group.
 * Executing a command hands the iterator from the subclass's ExecuteCoroutine to Caliburn's
 * coroutine runner. The usage-tracking base records the click as "RibbonClicked" under the
 * concrete type's name.
 */
using Serilog;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageReporting;
using Calretec.InterApp.UsageReporting;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    public abstract class BaseRibbonCommand : UsageTrackingCommand, IRibbonCommand, IHaveRibbonGroup
    {
        private readonly string _name;
        private readonly int _sortOrder;
        private readonly string _keyTip;
        private readonly bool _showInMenu;
        private readonly string _tooltip;
        private readonly RibbonLocationGroup _ribbonLocation;

        /// <summary>
        /// Leaves every setting at its default: Name, KeyTip, ToolTip and RibbonLocation null,
        /// SortOrder 0 and ShowInMenu false.
        /// </summary>
        protected BaseRibbonCommand()
        {
        }

        /// <summary>
        /// Name and usageLog must not be null. KeyTip, tooltip and ribbonLocation may be null, as
        /// CloseProjectCommand passes a null location.
        /// </summary>
        protected BaseRibbonCommand(RibbonLocationGroup ribbonLocation, string name, int sortOrder, string keyTip, IUsageLog usageLog, bool showInMenu, string tooltip)
            : base(usageLog, "RibbonClicked")
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (usageLog == null)
                throw new ArgumentNullException("usageLog");

            _ribbonLocation = ribbonLocation;
            _name = name;
            _sortOrder = sortOrder;
            _keyTip = keyTip;
            _showInMenu = showInMenu;
            _tooltip = tooltip;
        }

        public string Name
        {
            get { return _name; }
        }

        public int SortOrder
        {
            get { return _sortOrder; }
        }

        public string KeyTip
        {
            get { return _keyTip; }
        }

        public bool ShowInMenu
        {
            get { return _showInMenu; }
        }

        public RibbonLocationGroup RibbonLocation
        {
            get { return _ribbonLocation; }
        }

        public string ToolTip
        {
            get { return _tooltip; }
        }

        protected override void OnExecute(object parameter)
        {
            Coroutine.BeginExecute(ExecuteCoroutine().GetEnumerator());
        }

        protected abstract IEnumerable<IResult> ExecuteCoroutine();

        protected override string AppFunction
        {
            get
            {
                // Uses the runtime type, so CloseProjectCommand reports as
                // Calretec.ExpertEstimation.ClientInfrastructure.Commands.CloseProjectCommand.Execute.
                return GetType().FullName + ".Execute";
            }
        }
    }
}
