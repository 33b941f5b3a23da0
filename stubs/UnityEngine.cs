// Stand-in for the Unity engine, which cannot run here: only the members that the project calls,
// so that its scripts build and run outside the editor. Not the engine's own code.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Base of the attributes that mark serialized fields.
    /// </summary>
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class Object
    {
    }

    public class MonoBehaviour : Object
    {
    }

    public class ScriptableObject : Object
    {
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Hands the JSON work on to Newtonsoft.Json.
    /// </summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
