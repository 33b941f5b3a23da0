/*
 * Exercises PropertyImporter end to end: each test writes sheets to temporary files, loads them
 * with LoadSheets, fills a prefab's components or an asset from one row, and asserts the resulting
 * field values.
 */
using ExtProperties;
using ExtPropertiesInternal;
using UnityEngine;
using Xunit;

public class ImporterTests
{
    /// <summary>
    /// Two rows under TABLE_START; sword's prop-float cell is empty, and each row ends with a cell
    /// under the skipped // note column.
    /// </summary>
    const string Sheet = """
        VERSION,1
        TABLE_START
        id,prop-bool,prop-float,prop-int,prop-string,prop-enum,prop-json,// note
        sword,TRUE,,10,Sword,EnumVal2,"{""prop1"":5,""prop2"":true,""prop3"":""sharp""}",x
        shield,false,1.5,20,Shield,EnumVal1,{},x
        """;

    [Fact]
    public void PrefabComponentsAreFilledFromTheirRow()
    {
        var gameObject = new GameObject();
        var prefab = gameObject.AddComponent<ExtPropertyPrefab>();
        prefab.objectId = "sword";
        var behaviour = gameObject.AddComponent<TestCsvExtPropBehaviour>();
        behaviour.linkBackToMe = behaviour;

        var properties = PropertyImporter.LoadSheets(new[] { ParserTests.WriteFile(Sheet) });
        PropertyImporter.FillPrefab(prefab, properties);

        Assert.True(behaviour.testBool);
        // The empty prop-float cell is skipped by FillFields, so testFloat keeps the value it
        // already had.
        Assert.Equal(4.2f, behaviour.testFloat);
        Assert.Equal(10, behaviour.testInt);
        Assert.Equal("Sword", behaviour.testString);
        Assert.Equal(TestCsvExtPropBehaviour.TestEnum.EnumVal2, behaviour.testEnum);
        Assert.Equal(5, behaviour.jsonStruct.prop1);
        Assert.Equal("sharp", behaviour.jsonClass.prop3);
        Assert.Equal(10, behaviour.normalStruct.testInt);
        Assert.Equal(3.6f, behaviour.normalClass.testFloat);
        Assert.Equal(TestCsvExtPropBehaviour.TestEnum.EnumVal2, behaviour.normalClass.testEnum);
        // FillFields never walks references to UnityEngine.Object, so the self link is left as it
        // was.
        Assert.Same(behaviour, behaviour.linkBackToMe);
    }

    [Fact]
    public void AssetIsFilledFromItsRowAndLaterJsonWins()
    {
        // The later JSON file replaces shield's prop-enum cell with a number, which Enum.Parse
        // reads by value.
        var json = """{"entries":[{"id":"shield","properties":[{"name":"prop-enum","value":"7"}]}]}""";
        var properties = PropertyImporter.LoadSheets(new[] { ParserTests.WriteFile(Sheet), ParserTests.WriteFile(json, ".json") });
        var asset = new TestCsvExtPropScriptableObject { objectId = "shield" };
        var unknown = new TestCsvExtPropScriptableObject { objectId = "axe" };
        PropertyImporter.FillScriptableObject(asset, properties);
        PropertyImporter.FillScriptableObject(unknown, properties);

        Assert.False(asset.testBool);
        Assert.Equal(1.5f, asset.testFloat);
        Assert.Equal(TestCsvExtPropScriptableObject.TestEnum.EnumVal2, asset.testEnum);
        Assert.Equal(1.5f, asset.normalClass.testFloat);
        // No row has the id axe, so FillFields is never called and normalClass is never created.
        Assert.Equal(0, unknown.testInt);
        Assert.Null(unknown.normalClass);
    }
}
