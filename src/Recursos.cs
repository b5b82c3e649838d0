/*
 * Loads prefabs from Resources by path and caches them. It logs an error and returns null when a
 * path is missing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Recursos
{
    static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

    public static GameObject Prefab(string caminho)
    {
        GameObject g;
        // A cached null is retried, so a missing path is loaded and logged again on every call.
        if (!cache.TryGetValue(caminho, out g) || g == null) {
            g = Resources.Load<GameObject>(caminho);
            if (g == null)
                Debug.LogError("Prefab não encontrado: " + caminho);
            cache[caminho] = g;
        }
        return g;
    }
}
