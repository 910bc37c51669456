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

        /// <summary>
        /// Collection name is derived from the type name, so renaming a type points it at another
        /// collection.
        /// </summary>
        public static ILiteCollection<T> GetCollection<T>(this LiteDatabase db)
        {
            return db.GetCollection<T>(Pluralise(typeof(T)));
        }

        private static string Pluralise(Type s)
        {
            // For Category gives Categories; for Order gives Orders. Only a lowercase trailing y
            // is replaced.
            if (s.Name.EndsWith("y"))
            {
                return s.Name.Remove(s.Name.Length - 1) + "ies";
            };

            return s.Name + "s";
        }
    }
}
