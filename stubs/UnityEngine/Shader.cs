// Stand-in for the Unity engine (UnityEngine.Shader): a named shader, one object per name; level-of-detail values kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // The engine's default: no limit.
        public static int globalMaximumLOD { get; set; } = int.MaxValue;

        public int maximumLOD { get; set; } = int.MaxValue;

        // Every name answers a shader (there are no shader files to miss); the same name gives the same object.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            lock (shaders)
            {
                Shader shader;
                if (!shaders.TryGetValue(name, out shader))
                {
                    shader = new Shader();
                    shader.name = name;
                    shaders[name] = shader;
                }
                return shader;
            }
        }
    }
}
