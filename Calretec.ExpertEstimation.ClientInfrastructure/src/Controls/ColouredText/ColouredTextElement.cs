/*
 * Holds one piece of text with its own brush, for display as a coloured run. Both setters skip an
 * unchanged value and otherwise raise a change notification through the base class. Content
 * compares strings by value, while ForegroundColour compares brushes by reference, so an equal but
 * distinct brush still notifies.
 */
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.ColouredText
{
    public class ColouredTextElement : PropertyChangedBaseEx
    {
        private string _content;
        private Brush _foregroundColour;

        /// <summary>
        /// Assigns through the setters, so construction raises notifications too.
        /// </summary>
        public ColouredTextElement(string content, Brush foregroundColour)
        {
            Content = content;
            ForegroundColour = foregroundColour;
        }

        public string Content
        {
            get => _content;
            set
            {
                if (string.Equals(_content, value)) return;
                _content = value;
                NotifyOfPropertyChange(() => Content);
            }
        }

        public Brush ForegroundColour
        {
            get => _foregroundColour;
            set
            {
                if (_foregroundColour == value) return;
                _foregroundColour = value;
                NotifyOfPropertyChange(() => ForegroundColour);
            }
        }
    }
}
