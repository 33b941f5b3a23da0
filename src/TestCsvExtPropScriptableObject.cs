/*
 * A ScriptableObject counterpart of TestCsvExtPropBehaviour that derives from
 * ExtPropertyScriptableObject, so it also carries objectId. It tags fields of the same kinds with
 * the same property names, but has no initial values and no self-reference field.
 */
using ExtProperties;
using System;

public class TestCsvExtPropScriptableObject : ExtPropertyScriptableObject
{	
    [ExtProperty("prop-bool")]
    public bool testBool;

    [ExtProperty("prop-float")]
    public float testFloat;

    [ExtProperty("prop-int")]
    public int testInt;
    
    [ExtProperty("prop-string")]
    public string testString;

    [ExtProperty("prop-enum")]
    public TestEnum testEnum;

    [ExtProperty("prop-json")]
    public TestStructJson jsonStruct;

    /// <summary>
    /// Left untagged, like normalClass below; the ExtProperty tags sit on the fields of TestStruct
    /// and TestClass instead.
    /// </summary>
    public TestStruct normalStruct;

    /// <summary>
    /// Uses the same prop-json name as jsonStruct above.
    /// </summary>
    [ExtProperty("prop-json")]
    public TestClassJson jsonClass;

    public TestClass normalClass;

    /// <summary>
    /// A nested enum with values 4 and 7, separate from the one in TestCsvExtPropBehaviour.
    /// </summary>
    public enum TestEnum
    {
        EnumVal1 = 4,
        EnumVal2 = 7
    }

    [Serializable]
    public class TestClass
    {
        [ExtProperty("prop-bool")]
        public bool testBool;

        [ExtProperty("prop-float")]
        public float testFloat;

        [ExtProperty("prop-int")]
        public int testInt;
        
        [ExtProperty("prop-string")]
        public string testString;

        [ExtProperty("prop-enum")]
        public TestEnum testEnum;
    }

    [Serializable]
    public struct TestStruct
    {
        [ExtProperty("prop-bool")]
        public bool testBool;

        [ExtProperty("prop-float")]
        public float testFloat;

        [ExtProperty("prop-int")]
        public int testInt;

        [ExtProperty("prop-string")]
        public string testString;

        [ExtProperty("prop-enum")]
        public TestEnum testEnum;
    }

    [Serializable]
    public class TestClassJson
    {
        public int prop1;
        public bool prop2;
        public string prop3;
    }

    [Serializable]
    public struct TestStructJson
    {
        public int prop1;
        public bool prop2;
        public string prop3;
    }
}
