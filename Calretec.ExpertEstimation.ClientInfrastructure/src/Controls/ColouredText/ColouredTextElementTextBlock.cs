/*
 * TextBlock that renders a bound list of ColouredTextElement items as one Run per item, each with
 * the item's brush. When the list property receives a new collection, the control subscribes to
 * that collection's CollectionChanged and rebuilds all inlines. Each later add, remove or reset
 * rebuilds them again from scratch. Changes to an item's Content or brush are not watched, so they
 * appear only at the next rebuild.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.ColouredText
{
    public class ColouredTextElementTextBlock : TextBlock
    {
        /// <summary>
        /// The default is one collection instance shared by every control that never sets the
        /// property. The change callback does not run for a default value, so such a control is not
        /// subscribed to it.
        /// </summary>
        public static readonly DependencyProperty ColouredTextElementListProperty =
            DependencyProperty.Register(
                nameof(ColouredTextElementList),
                typeof(BindableCollectionEx<ColouredTextElement>),
                typeof(ColouredTextElementTextBlock),
                new UIPropertyMetadata(
                    new BindableCollectionEx<ColouredTextElement>(true),
                    OnPropertyChanged));

        public BindableCollectionEx<ColouredTextElement> ColouredTextElementList
        {
            get => (BindableCollectionEx<ColouredTextElement>)GetValue(ColouredTextElementListProperty);
            // The setter marshals to the UI thread through Caliburn.Micro. Bindings write through
            // SetValue directly and do not pass through this setter.
            set => Execute.OnUIThread(() => SetValue(ColouredTextElementListProperty, value));
        }

        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var colouredTextElementTextBlock = sender as ColouredTextElementTextBlock;
            var observableCollection = e.NewValue as ObservableCollection<ColouredTextElement>;

            Debug.Assert(colouredTextElementTextBlock != null &&
                         observableCollection != null);
            if (colouredTextElementTextBlock == null || observableCollection == null) return;

            observableCollection.CollectionChanged +=
                colouredTextElementTextBlock.InlineCollectionChanged;
            colouredTextElementTextBlock.PopulateInlines();
        }

        private void InlineCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PopulateInlines();
        }

        private void PopulateInlines()
        {
            // Clears first, so each rebuild shows exactly the current list, in list order.
            Inlines.Clear();

            foreach (var item in ColouredTextElementList)
                Inlines.Add(new Run(item.Content)
                {
                    Foreground = item.ForegroundColour
                });
        }
    }
}
