/*
 * A MonoBehaviour whose test fields are tagged with ExtProperty names such as prop-bool and
 * prop-enum, covering a bool, numbers, a string, an enum, JSON-tagged class and struct fields,
 * untagged nested types whose own fields are tagged, and a reference to its own type.
 */
using ExtProperties;
using System;
using UnityEngine;

public class TestCsvExtPropBehaviour : MonoBehaviour
{	
    [ExtProperty("prop-bool")]
    public bool testBool;

    [ExtProperty("prop-float")]
    public float testFloat = 4.2f;

    [ExtProperty("prop-int")]
    public int testInt = 2;
    
    [ExtProperty("prop-string")]
    public string testString;

    [ExtProperty("prop-enum")]
    public TestEnum testEnum;

    [ExtProperty("prop-json")]
    public TestStructJson jsonStruct;

    /// <summary>
    /// This field has no ExtProperty tag, while each field of TestStruct carries one.
    /// </summary>
    public TestStruct normalStruct;

    /// <summary>
    /// Shares the prop-json name with jsonStruct, so one property name is tied to two fields.
    /// </summary>
    [ExtProperty("prop-json")]
    public TestClassJson jsonClass;

    public TestClass normalClass;

    public TestCsvExtPropBehaviour linkBackToMe;

    /// <summary>
    /// The explicit values 4 and 7 make the enum's numbers differ from its declaration order.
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
        public float testFloat = 3.6f;

        [ExtProperty("prop-int")]
        public int testInt = 3;
        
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
