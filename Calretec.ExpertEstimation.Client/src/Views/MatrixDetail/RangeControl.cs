/*
 * A user control holding an integer range whose From and To bind two-way by default. Any change to
 * either runs DoRangeCheck, which clamps From to zero or more and raises To to at least From.
 * Since the check sets the properties through SetValue, each correction fires the callback again
 * until the values are stable; derived controls extend the check by overriding it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.MatrixDetail
{
    public class RangeControl : UserControl
    {
        /// <summary>
        /// Both properties share one callback, so a change to either end rechecks the whole range.
        /// </summary>
        public static readonly DependencyProperty FromProperty =
            DependencyProperty.Register("From",
                                        typeof(int),
                                        typeof(RangeControl),
                                        new FrameworkPropertyMetadata(default(int),
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      PropertyChangedCallback));

        public static readonly DependencyProperty ToProperty =
            DependencyProperty.Register("To",
                                        typeof(int),
                                        typeof(RangeControl),
                                        new FrameworkPropertyMetadata(default(int),
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      PropertyChangedCallback));

        public int From
        {
            get { return (int)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        public int To
        {
            get { return (int)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        /// <summary>
        /// Example: From -3 and To -5 first sets From to 0, then To to 0, giving the range 0 to 0.
        /// </summary>
        protected virtual void DoRangeCheck()
        {
            if (From < 0)
            {
                From = 0;
            }

            if (From > To)
            {
                To = From;
            }
        }

        private static void PropertyChangedCallback(
            DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var rangeControl = dependencyObject as RangeControl;

            // The callback is static and receives the changed object, so it only acts when that
            // object is a RangeControl.
            if (rangeControl is null)
            {
                return;
            }

            // A virtual call, so a subclass's override also runs when From or To changes.
            rangeControl.DoRangeCheck();
        }
    }
}
