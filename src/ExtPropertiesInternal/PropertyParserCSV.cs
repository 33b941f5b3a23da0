/*
 * Reads a property sheet file in two steps: GetPropertySheetData takes the lines before a
 * TABLE_START row as key/value sheet settings and keeps the rest as table text, then
 * LoadFromSheetData parses that text as CSV with a header row. Each row is merged into a nested
 * dictionary keyed first by the first column's id and then by header name. LoadFromCSVFile chains
 * the two steps and can also copy the settings out. ExtPropertySheetData holds the split result
 * and reads the generation settings from it.
 */
using UnityEngine;
using LumenWorks.Framework.IO.Csv;
using System.IO;
using System.Collections.Generic;
using System;
using System.Text;

namespace ExtPropertiesInternal
{
    public static class PropertyParserCSV
    {
        const string TABLE_START_TAG = "TABLE_START";
        /// <summary>
        /// A header containing this text anywhere in its name marks a column whose values are
        /// skipped.
        /// </summary>
        const string IGNORE_COLUMN_TAG = "//";

        const int ID_COLUMN_INDEX = 0;
        const int PROPERTY_START_COLUMN_INDEX = 1;
        /// <summary>
        /// Limits how many lines are read while looking for the start tag; the tag must appear by
        /// the 21st line or the file is rejected.
        /// </summary>
        const int TABLE_START_FAILSAFE = 20;

        /// <summary>
        /// Both dictionaries are filled in place, so several sheets can be merged into the same
        /// ones; for a repeated id or setting the later file wins.
        /// </summary>
        public static void LoadFromCSVFile(string filePath, Dictionary<string, Dictionary<string, string>> properties, Dictionary<string, string> sheetProperties = null)
        {
            var sheetData = GetPropertySheetData(filePath);
            if(sheetData == null)
            {
                // No table start tag was found, so neither dictionary is touched.
                return;
            }
            if(sheetProperties != null)
            {
                foreach(var setting in sheetData.sheetProperties)
                {
                    sheetProperties[setting.Key] = setting.Value;
                }
            }
            LoadFromSheetData(sheetData, properties);
        }

        public static void LoadFromSheetData(ExtPropertySheetData data, Dictionary<string, Dictionary<string, string>> properties)
        {
            using(var stringReader = new StringReader(data.tableString))
            using(var csvReader = new CsvReader(stringReader, true))  // http://code.google.com/p/csvreader/
            {
                // The field count comes from the header row, so each record is read up to that
                // many columns.
                var fieldCount = csvReader.FieldCount;
                var headers = csvReader.GetFieldHeaders();

                // initialize ignore array based on headers
                var ignoreHeader = new bool[headers.Length];
                for(var i = 0; i < headers.Length; i++)
                {
                    ignoreHeader[i] = headers[i].Contains(IGNORE_COLUMN_TAG);
                }
                
                while (csvReader.ReadNextRecord())
                {
                    var id = csvReader[ID_COLUMN_INDEX];
                    Dictionary<string, string> propertyDict;
                    // An existing entry is reused, so a row whose id was already seen adds to it;
                    // if two rows with id a both set prop-int, the second value is kept.
                    if(!properties.TryGetValue(id, out propertyDict)) 
                    {
                        propertyDict = new Dictionary<string, string>();
                        properties[id] = propertyDict;
                    }

                    // Column 0 is the id itself and is not stored as a property.
                    for (var i = PROPERTY_START_COLUMN_INDEX; i < fieldCount; i++)
                    {
                        if(!ignoreHeader[i])
                        {
                            propertyDict[headers[i]] = csvReader[i];
                        }
                    }
                }
            }
        }

        public static ExtPropertySheetData GetPropertySheetData(string filePath)
        {
            var sheetData = new ExtPropertySheetData();
            var tableStringBuilder = new StringBuilder();

            var tableStartFound = false;
            var failsafeCount = 0;
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using(var stream = new StreamReader(fs))
            {
                string line = String.Empty;
                // The second condition keeps the loop running past end of file while no tag has
                // been found; ReadLine then returns null, the failsafe count rises, and the check
                // below ends the loop by returning null.
                while((line = stream.ReadLine()) != null || !tableStartFound)
                {
                    if(tableStartFound)
                    {
                        // The TABLE_START line itself is not appended, so the first appended line
                        // becomes the CSV header row.
                        tableStringBuilder.AppendLine(line);
                    }
                    else
                    {
                        if(!String.IsNullOrEmpty(line))
                        {
                            var splitLine = line.Split(',');
                            if(splitLine.Length > 0)
                            {
                                if(splitLine[0] == TABLE_START_TAG)
                                {
                                    tableStartFound = true;
                                }
                                else if(splitLine.Length > 1)
                                {
                                    if(!String.IsNullOrEmpty(splitLine[0]))
                                    {
                                        // Only the first two comma-separated cells are kept, and a
                                        // key that repeats in the settings block makes Add throw.
                                        sheetData.sheetProperties.Add(splitLine[0], splitLine[1]);
                                    }
                                }
                            }
                        }

                        // The check runs before the increment, so when the count is 20 on the 21st
                        // line read, a missing tag returns null.
                        if(!tableStartFound && failsafeCount >= TABLE_START_FAILSAFE)
                        {
                            Debug.LogError("Error with Data Sheet Import: Table Start Tag " + TABLE_START_TAG + " not found for " + filePath);
                            return null;
                        }
                    }
                    failsafeCount++;    
                }
            }
            sheetData.tableString = tableStringBuilder.ToString();
            return sheetData;
        }
    }

    public class ExtPropertySheetData
    {
        public string tableString;
        public Dictionary<string, string> sheetProperties = new Dictionary<string, string>();

        public const string CREATION_TAG = "AUTOGENERATE_SCRIPT";
        public const string CREATION_LOCATION_TAG = "AUTOGENERATE_PATH";

        public bool IsCreationSheet()
        {
            return sheetProperties.ContainsKey(CREATION_TAG);
        }

        public string GetCreationScript()
        {
            // Throws KeyNotFoundException when the setting is absent, so IsCreationSheet should be
            // checked first.
            return sheetProperties[CREATION_TAG];
        }

        public string GetCreationPath()
        {
            // Trailing slashes are dropped, so Assets/Gen/ gives Assets/Gen; a missing key throws
            // as in GetCreationScript.
            return sheetProperties[CREATION_LOCATION_TAG].TrimEnd('/');
        }

        public string GetSheetProperty(string propertyName)
        {
            return sheetProperties[propertyName];
        }
    }
}
