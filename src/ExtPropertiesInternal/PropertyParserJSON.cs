/*
 * Reads a JSON file with JsonUtility into entries, each an id with name/value string pairs, and
 * merges them into the same nested id-to-property dictionary the CSV parser fills, with later
 * values overwriting earlier ones.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

namespace ExtPropertiesInternal
{
    public static class PropertyParserJSON
    {
        public static void Load(string fileName, Dictionary<string, Dictionary<string, string>> properties)
        {
            var json = File.ReadAllText(fileName);
            var parsedData = JsonUtility.FromJson<PropertyDatabase>(json);

            foreach(var entry in parsedData.entries)
            {
                Dictionary<string, string> propertyDict;
                if(!properties.TryGetValue(entry.id, out propertyDict)) 
                {
                    propertyDict = new Dictionary<string, string>();
                    properties[entry.id] = propertyDict;
                }

                foreach(var property in entry.properties)
                {
                    propertyDict[property.name] = property.value;
                }
            }
        }

        /// <summary>
        /// JsonUtility maps only these serializable types and their public fields, so the JSON
        /// needs an entries array of objects, each with an id and a properties array of name and
        /// value.
        /// </summary>
        [System.Serializable]
        class PropertyDatabase
        {
            public PropertyHolder[] entries;
        }

        [System.Serializable]
        class PropertyHolder
        {
            public string id;
            public Property[] properties;
        }

        [System.Serializable]
        class Property
        {
            public string name;
            public string value;
        }
    }
}
