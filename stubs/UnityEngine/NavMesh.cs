// Stand-in for the Unity engine (UnityEngine.NavMesh): navmesh layer names are the engine's built-in ones.
using System;

namespace UnityEngine
{
    public static class NavMesh
    {
        private static readonly string[] s_layers = { "Default", "Not Walkable", "Jump" };

        public static int GetNavMeshLayerFromName(string layerName)
        {
            return Array.IndexOf(s_layers, layerName);
        }
    }
}
