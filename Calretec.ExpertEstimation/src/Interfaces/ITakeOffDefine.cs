namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Take off define interface that inherits from <see cref="IGetPersisted"/>.
    /// </summary>
    public interface ITakeOffDefine : IGetPersisted
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        decimal Value { get; }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="amount">The value.</param>
        void SetValue(decimal amount);
    }
}
