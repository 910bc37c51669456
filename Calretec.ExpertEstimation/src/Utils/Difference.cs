/*
 * Carries one parameter name with its existing and new values as text.
 */
namespace Calretec.ExpertEstimation.Utils
{
    public class Difference
    {
        public string Parameter { get; set; }

        public string Existing { get; set; }

        public string New { get; set; }
    }
}
