/*
 * Tags fields with a property name through the ExtProperty attribute, and gives MonoBehaviour and
 * ScriptableObject bases a public objectId string.
 */
using UnityEngine;
using System;

namespace ExtProperties
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ExtProperty : PropertyAttribute
    {
        public readonly string propertyName;

        public ExtProperty(string propertyName)
        {
            this.propertyName = propertyName;
        }
    }

    public class ExtPropertyPrefab : MonoBehaviour
    {
        public string objectId;
    }

    public abstract class ExtPropertyScriptableObject : ScriptableObject
    {
        public string objectId;
    }
}
