/*
 * Adds a two-way Increment to the range control and keeps it between the range width and at least
 * 1 when the range is non-empty, rechecking whenever From, To or Increment changes.
 */
using System.Windows;

namespace Calretec.ExpertEstimation.Client.Views.MatrixDetail
{
    public class RangeWithIncrementControl : RangeControl
    {
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment",
                                        typeof(int),
                                        typeof(RangeWithIncrementControl),
                                        new FrameworkPropertyMetadata(default(int),
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      PropertyChangedCallback));

        public int Increment
        {
            get { return (int)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        /// <summary>
        /// Example: From 2, To 5 and Increment 10 clamps Increment to 3; with From equal to To the
        /// width is 0, so Increment becomes 0 and stays there.
        /// </summary>
        protected override void DoRangeCheck()
        {
            // The base check runs first so the width To minus From is measured on the corrected
            // range.
            base.DoRangeCheck();
            if (Increment > To - From)
            {
                Increment = To - From;
            }

            if (Increment == 0 && From < To)
            {
                Increment = 1;
            }
        }

        /// <summary>
        /// Registered only for Increment; changes to From and To reach the override through the
        /// base callback's virtual call.
        /// </summary>
        private static void PropertyChangedCallback(
            DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var rangeControl = dependencyObject as RangeWithIncrementControl;

            if (rangeControl is null)
            {
                return;
            }

            rangeControl.DoRangeCheck();
        }
    }
}
