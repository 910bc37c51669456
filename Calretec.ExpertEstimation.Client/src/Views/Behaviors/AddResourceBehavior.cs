/*
 * Declares an empty class with no members in this namespace.
 */
using System.Windows;

namespace Calretec.ExpertEstimation.Client.Views.Behaviors
{
    public class AddResourceBehavior
    {
    }
}
