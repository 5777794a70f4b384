/*
 * Caches shaders by name in one static dictionary shared by all callers, so Shader.Find runs only
 * on the first request for each name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DorvaRo
{
	/// <summary>
	/// Shader cache.
	/// </summary>
	public class ShaderCache
	{
        public static Dictionary<string, Shader> ShaderCacheDict = new Dictionary<string, Shader>();

        public static Shader GetShader(string shaderName)
        {
            if (!ShaderCacheDict.ContainsKey(shaderName))
            {
                var shader = Shader.Find(shaderName);
                // A failed find is cached too, and it is logged only once.
                Horizon.Debug.Log("Find the shader " + shaderName + " = " + shader);
                ShaderCacheDict.Add(shaderName, shader);
            }
            return ShaderCacheDict[shaderName];
        }
	}
}
