/*
 * Adds LiteDatabase helpers: SaveChanges returns the result of Commit, and GetCollection<T> names
 * each collection after the plural of the type's name.
 */
using System;
using LiteDB;

namespace Storage
{
    public static class LiteDbExtensions
    {
        public static bool SaveChanges(this LiteDatabase db)
        {
            return db.Commit();
        }

        public static ILiteCollection<T> GetCollection<T>(this LiteDatabase db)
        {
            return db.GetCollection<T>(Pluralise(typeof(T)));
        }

        /// <summary>
        /// For example, Category gives Categories and Order gives Orders.
        /// </summary>
        private static string Pluralise(Type type)
        {
            if (type.Name.EndsWith("y"))
            {
                return type.Name.Remove(type.Name.Length - 1) + "ies";
            };

            return type.Name + "s";
        }
    }
}
