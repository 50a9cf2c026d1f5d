/*
 * Maps every row of a DataTable to a new T by reflection: T's public properties are read once,
 * then each row gets a fresh object whose properties are filled from the columns of the same name.
 * Properties whose names start with "nm" (case-sensitive here) are skipped, DayOfWeek properties
 * are parsed from the cell's text, and DBNull is written as null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Linq;

namespace PortalDasOficinas.Dal.AdoNet
{
    public static class  DataTableToEntity
    
    {
        public static List<T> DataTableToEntityList<T>(this DataTable table)
            where T : new()
        {
            IList<PropertyInfo> properties = typeof(T).GetProperties().ToList();
            var result = new List<T>();

            foreach (var row in table.Rows)
            {
                var item = CreateItemFromRow<T>((DataRow)row, properties);
                result.Add(item);
            }
            return result;
        }

        private static T CreateItemFromRow<T>(DataRow row, IList<PropertyInfo> properties)
            where T : new()
        {
            var item = new T();
            foreach (var property in properties)
            {
                //dados cols de sql não são necessários,  mas nm estão a ser utilizados
                if (!property.Name.StartsWith("nm"))
                {
                    if (property.PropertyType == typeof(DayOfWeek))
                    {
                        // Enum.Parse accepts either the name ("Monday") or the numeric text ("1");
                        // a column missing from the row makes the indexer throw ArgumentException.
                        DayOfWeek day = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), row[property.Name].ToString());
                        property.SetValue(item, day, null);
                    }
                    else
                    {
                        property.SetValue(item, row[property.Name] == DBNull.Value ? null : row[property.Name], null);
                    }
                }
            }
            return item;
        }

    }
}
