namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// The view model shows the view of ViewModelType instead of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UseViewAttribute : Attribute
    {
        public UseViewAttribute(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; }
    }
}
