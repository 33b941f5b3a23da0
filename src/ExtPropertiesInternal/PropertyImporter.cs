using ExtProperties;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace ExtPropertiesInternal
{
    /// <summary>
    /// Called by the editor: loads the sheets and fills [ExtProperty] fields of prefabs and
    /// ScriptableObjects from the row of their object id.
    /// </summary>
    public static class PropertyImporter
    {
        /// <summary>
        /// Loads the files in order into one table; later files overwrite equal ids and names.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> LoadSheets(IEnumerable<string> filePaths)
        {
            var properties = new Dictionary<string, Dictionary<string, string>>();
            foreach(var filePath in filePaths)
            {
                if(Path.GetExtension(filePath).Equals(".json", StringComparison.OrdinalIgnoreCase))
                {
                    PropertyParserJSON.Load(filePath, properties);
                }
                else
                {
                    PropertyParserCSV.LoadFromCSVFile(filePath, properties);
                }
            }
            return properties;
        }

        /// <summary>
        /// Every MonoBehaviour on the prefab's GameObject is filled from the prefab's row.
        /// </summary>
        public static void FillPrefab(ExtPropertyPrefab prefab, Dictionary<string, Dictionary<string, string>> properties)
        {
            Dictionary<string, string> row;
            if(properties.TryGetValue(prefab.objectId, out row))
            {
                foreach(var behaviour in prefab.GetComponents<MonoBehaviour>())
                {
                    FillFields(behaviour, row);
                }
            }
        }

        public static void FillScriptableObject(ExtPropertyScriptableObject asset, Dictionary<string, Dictionary<string, string>> properties)
        {
            Dictionary<string, string> row;
            if(properties.TryGetValue(asset.objectId, out row))
            {
                FillFields(asset, row);
            }
        }

        /// <summary>
        /// Tagged fields take their cell, unless it is missing or empty; untagged fields of
        /// [Serializable] classes and structs are walked with the same row. References to
        /// UnityEngine.Object are not inline data and are never walked.
        /// </summary>
        static void FillFields(object target, Dictionary<string, string> row)
        {
            foreach(var field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = field.FieldType;
                var tag = field.GetCustomAttribute<ExtProperty>();
                string cell;
                if(tag != null)
                {
                    if(row.TryGetValue(tag.propertyName, out cell) && !String.IsNullOrEmpty(cell))
                    {
                        field.SetValue(target, ParseCell(cell, type));
                    }
                }
                else if(type.IsDefined(typeof(SerializableAttribute), false) && !type.IsPrimitive && type != typeof(string)
                    && !typeof(UnityEngine.Object).IsAssignableFrom(type))
                {
                    // A null class is created first, and a struct is a copy that is written back.
                    var value = field.GetValue(target) ?? Activator.CreateInstance(type);
                    FillFields(value, row);
                    field.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// Enums read by name or number; other types that are not primitives read as JSON.
        /// </summary>
        static object ParseCell(string cell, Type type)
        {
            if(type == typeof(string))
            {
                return cell;
            }
            if(type.IsEnum)
            {
                return Enum.Parse(type, cell);
            }
            if(type.IsPrimitive)
            {
                return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
            }
            return JsonUtility.FromJson(cell, type);
        }
    }
}
