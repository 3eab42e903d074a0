// Stand-in for the Unity engine, not Unity's own code: Application's data folder, JsonUtility on
// System.Text.Json (fields included) and the inspector attributes.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder UNITY_PERSISTENT_DATA_PATH names, else one under the user's home; made when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Assembly-CSharp");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
