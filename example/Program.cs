using ExtProperties;
using ExtPropertiesInternal;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the editor's part: fills a prefab and an asset with the given object id from the given
/// sheets, then prints their fields.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if(args.Length < 2)
        {
            Console.Error.WriteLine("usage: Example <objectId> <sheet.csv|sheet.json>...");
            return 1;
        }
        var gameObject = new GameObject();
        var prefab = gameObject.AddComponent<ExtPropertyPrefab>();
        prefab.objectId = args[0];
        var behaviour = gameObject.AddComponent<TestCsvExtPropBehaviour>();
        behaviour.linkBackToMe = behaviour;
        var asset = new TestCsvExtPropScriptableObject();
        asset.objectId = args[0];

        var properties = PropertyImporter.LoadSheets(args.Skip(1));
        PropertyImporter.FillPrefab(prefab, properties);
        PropertyImporter.FillScriptableObject(asset, properties);

        Print("prefab " + nameof(TestCsvExtPropBehaviour), behaviour, "");
        Print("asset " + nameof(TestCsvExtPropScriptableObject), asset, "");
        return 0;
    }

    /// <summary>
    /// Prints a value, walking the public fields of nested objects; references to
    /// UnityEngine.Object below the top are printed by type only.
    /// </summary>
    static void Print(string name, object value, string indent)
    {
        var type = value == null ? null : value.GetType();
        if(type == null || type.IsPrimitive || type.IsEnum || type == typeof(string) || (indent != "" && value is UnityEngine.Object))
        {
            Console.WriteLine(indent + name + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
            return;
        }
        Console.WriteLine(indent + name + ":");
        foreach(var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Print(field.Name, field.GetValue(value), indent + "  ");
        }
    }
}
