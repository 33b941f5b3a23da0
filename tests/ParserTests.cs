/*
 * Tests the CSV and JSON parsers directly: a shared sheet is written to a temporary file, parsed
 * into the id-to-cells table and the settings, and checked for how settings rows, skipped columns,
 * duplicate ids and a missing TABLE_START are handled.
 */
using System.Collections.Generic;
using System.IO;
using ExtPropertiesInternal;
using Xunit;

public class ParserTests
{
    /// <summary>
    /// Settings rows, a skipped "//" column, a quoted JSON cell with a comma, a blank line and a
    /// repeated id.
    /// </summary>
    public const string Sheet = """
        VERSION,3
        AUTOGENERATE_SCRIPT,Items
        AUTOGENERATE_PATH,Assets/Gen/
        TABLE_START
        id,prop-int,// note,prop-json
        shield,1,a note,{}

        sword,2,a note,"{""prop1"":5,""prop3"":""a,b""}"
        shield,3,a note,{}
        """;

    /// <summary>
    /// Writes text to a new temporary file and returns its path.
    /// </summary>
    public static string WriteFile(string text, string extension = ".csv")
    {
        // A random name in the temp directory keeps each call's file separate, and the extension
        // decides which parser LoadSheets uses.
        var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void CsvTableHoldsCellsByHeaderAndLaterRowsWin()
    {
        var properties = new Dictionary<string, Dictionary<string, string>>();
        var settings = new Dictionary<string, string>();
        // The third argument collects the rows above TABLE_START as name and value pairs.
        PropertyParserCSV.LoadFromCSVFile(WriteFile(Sheet), properties, settings);

        Assert.Equal("3", settings["VERSION"]);
        // Two ids remain because the second shield row merges into the first instead of adding a
        // new entry.
        Assert.Equal(2, properties.Count);
        // The row holds only the named columns: neither id nor the // note column becomes a cell,
        // and the quoted comma stays inside the JSON value.
        var sword = new Dictionary<string, string>
        {
            { "prop-int", "2" },
            { "prop-json", "{\"prop1\":5,\"prop3\":\"a,b\"}" }
        };
        Assert.Equal(sword, properties["sword"]);
        Assert.Equal("3", properties["shield"]["prop-int"]);
    }

    [Fact]
    public void SheetDataReadsSettingsAndFileWithoutTableStartIsRejected()
    {
        var data = PropertyParserCSV.GetPropertySheetData(WriteFile(Sheet));
        Assert.Equal("3", data.GetSheetProperty("VERSION"));
        Assert.True(data.IsCreationSheet());
        Assert.Equal("Items", data.GetCreationScript());
        // The trailing slash of AUTOGENERATE_PATH is dropped.
        Assert.Equal("Assets/Gen", data.GetCreationPath());
        Assert.StartsWith("id,prop-int", data.tableString);

        // Without a TABLE_START line the file yields no sheet data, and loading it leaves an
        // existing table as it was.
        var noTable = WriteFile("VERSION,3\nid,prop-int\nsword,1\n");
        Assert.Null(PropertyParserCSV.GetPropertySheetData(noTable));
        var properties = new Dictionary<string, Dictionary<string, string>>
        {
            { "sword", new Dictionary<string, string> { { "prop-int", "1" } } }
        };
        PropertyParserCSV.LoadFromCSVFile(noTable, properties);
        Assert.Single(properties);
        Assert.Equal("1", properties["sword"]["prop-int"]);
    }

    [Fact]
    public void JsonMergesIntoCsvRowsAndLaterFileWins()
    {
        var properties = new Dictionary<string, Dictionary<string, string>>();
        PropertyParserCSV.LoadFromCSVFile(WriteFile(Sheet), properties);
        var json = """
            {"entries":[
                {"id":"sword","properties":[{"name":"prop-int","value":"9"},{"name":"prop-new","value":"x"}]},
                {"id":"axe","properties":[{"name":"prop-int","value":"4"}]}]}
            """;
        // JSON overwrites prop-int, adds prop-new and the new id axe, and keeps the sword cells it
        // does not name.
        PropertyParserJSON.Load(WriteFile(json, ".json"), properties);

        Assert.Equal("9", properties["sword"]["prop-int"]);
        Assert.Equal("x", properties["sword"]["prop-new"]);
        Assert.Equal("{\"prop1\":5,\"prop3\":\"a,b\"}", properties["sword"]["prop-json"]);
        Assert.Equal("4", properties["axe"]["prop-int"]);
    }
}
