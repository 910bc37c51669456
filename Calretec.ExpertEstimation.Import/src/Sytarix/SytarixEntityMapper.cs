/*
 * Turns every record of an entity type's DBF file into an instance of that type. MapAll opens the
 * file through the factory and walks the records. Map fills each writable public property from the
 * field named by its DbfFieldAttribute, or from a name derived from the property. The file is
 * closed whether or not mapping succeeds.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;
using Sytarix;
using Sytarix.VO;

namespace Calretec.ExpertEstimation.Import.Sytarix
{
    public class SytarixEntityMapper : IEntityMapper
    {
        private readonly IDbServerFactory _dbServerFactory;

        public SytarixEntityMapper(IDbServerFactory dbServerFactory)
        {
            _dbServerFactory = dbServerFactory;
        }

        /// <summary>
        /// When false, which is the default, records marked deleted are skipped.
        /// </summary>
        public bool MapDeleted { get; set; }

        public T[] MapAll<T>() where T: new()
        {
            var db = _dbServerFactory.Create<T>();
            var resultList = new List<T>();

            try
            {
                // Record numbers are 1-based: with RecCount 3, indexes 0 to 2 visit records 1, 2
                // and 3.
                for (int i = 0; i < db.RecCount; i++)
                {
                    db.GoTo(i + 1);

                    if (db.Deleted.ToBoolean(CultureInfo.CurrentCulture) && !MapDeleted)
                    {
                        continue;
                    }

                    T result = Map<T>(db);

                    resultList.Add(result);
                }

                return resultList.ToArray();
            }
            finally
            {
                db.Close();
            }
        }

        private T Map<T>(DbServer database) where T: new()
        {
            T instance = new T();

            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite)
                    continue;

                var attribute = property.GetCustomAttribute<DbfFieldAttribute>();

                // Without the attribute, the field name is FromCamelCase applied to the property
                // name with "_" as separator.
                var fieldName = attribute != null ? attribute.Name : property.Name.FromCamelCase("_"); // Default to camel cased name if there is no attribute

                // A DbError leaves this property at its default, and mapping continues with the
                // next property.
                try
                {
                    MapProperty(database, fieldName, property, instance);
                }
                catch (DbError)
                {
                    // Ignore the error
                }
            }

            return instance;
        }

        private static void MapProperty<T>(DbServer database, string fieldName, PropertyInfo property, T instance) where T: new()
        {
            __Usual fieldValue = database.FIELDGET(fieldName);
            // Converts the field value to the property's type using the current culture.
            object value = fieldValue.ToType(property.PropertyType, CultureInfo.CurrentCulture);

            property.SetValue(instance, value, null);
        }
    }
}
