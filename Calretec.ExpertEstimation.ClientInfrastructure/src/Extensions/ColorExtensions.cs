using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// A frozen brush of the colour, so it can be shared across threads.
        /// </summary>
        public static SolidColorBrush ToSolidColorBrush(this Color colour)
        {
            var brush = new SolidColorBrush(colour);
            brush.Freeze();
            return brush;
        }
    }
}
