// Stand-in for the Unity engine (UnityEngine.LayerMask): layer names are the engine's built-in ones.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(s_layers, layerName);
        }
    }
}
