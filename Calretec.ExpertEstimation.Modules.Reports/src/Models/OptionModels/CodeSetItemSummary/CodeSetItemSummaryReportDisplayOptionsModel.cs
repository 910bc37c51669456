/*
 * Display options for the code set item summary report: whether cost estimate lines are shown,
 * whether group resources are exploded and to what depth, which item is reported on, and whether
 * line and resource descriptions are substituted. Every setter compares the new value with the
 * stored one and returns early when they are equal, so a notification is raised only on a real
 * change. The fields start at their defaults of false, zero and null.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetItemSummary
{
    public class CodeSetItemSummaryReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        #region Fields

        private bool showEstimateLines;
        private bool explodeGroupResources;
        private int groupResourceDepth;
        private Guid? selectedItemId;
        private bool substituteLineResourceDescription;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Should the report show the code's cost estimate lines
        /// </summary>
        public bool ShowEstimateLines
        {
            get { return showEstimateLines; }
            set
            {
                if (Equals(showEstimateLines, value))
                {
                    return;
                }

                showEstimateLines = value;

                NotifyOfPropertyChange(nameof(ShowEstimateLines));
            }
        }

        /// <summary>
        /// Should the report show sub-resources of group resources
        /// </summary>
        public bool ExplodeGroupResources
        {
            get { return explodeGroupResources; }
            set
            {
                if (Equals(explodeGroupResources, value))
                {
                    return;
                }

                explodeGroupResources = value;

                NotifyOfPropertyChange(nameof(ExplodeGroupResources));
            }
        }

        /// <summary>
        /// The depth starts at zero and this class places no bounds on it, so negative or very
        /// large values pass through unchanged to whatever reads it.
        /// </summary>
        public int GroupResourceDepth
        {
            get { return groupResourceDepth; }
            set
            {
                if (Equals(groupResourceDepth, value))
                {
                    return;
                }

                groupResourceDepth = value;

                NotifyOfPropertyChange(nameof(GroupResourceDepth));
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
                // Nullable.Equals compares both presence and value. Null to null counts as no
                // change, while null to a Guid, or one Guid to another, notifies.
                if (Nullable.Equals(selectedItemId, value))
                {
                    return;
                }

                selectedItemId = value;

                NotifyOfPropertyChange(nameof(SelectedItemId));
            }
        }

        /// <summary>
        /// Should the report show the substituted description of cost schedule and resource lines.
        /// </summary>
        public bool SubstituteLineResourceDescription
        {
            get { return substituteLineResourceDescription; }
            set
            {
                if (Equals(substituteLineResourceDescription, value))
                {
                    return;
                }

                substituteLineResourceDescription = value;

                NotifyOfPropertyChange(nameof(SubstituteLineResourceDescription));
            }
        }

        #endregion Properties
    }
}
