/*
 * Gives enumeration-style classes a typed base whose GetAll lists the public static instances a
 * derived type declares, found by reflection and cached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Abstract class for Enums
    /// </summary>
    public abstract class Enumeration<TType> : Enumeration where TType : Enumeration
    {
        /// <summary>
        /// One cache per closed generic type; it stays null until the first GetAll call.
        /// </summary>
        private static TType[] _collection;

        protected Enumeration(int id, string name) : base(id, name)
        {
        }

        public static IEnumerable<TType> GetAll()
        {
            // DeclaredOnly skips inherited fields, and Cast throws if any public static field
            // holds a non-TType value.
            return _collection ?? (_collection = typeof(TType)
                       .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly)
                       .Select(f => f.GetValue(null))
                       .Cast<TType>()
                       .ToArray());
        }
    }
}
