using UnityEngine;

public static class Loader
{
    /// <summary>
    /// A live copy of the prefab at path under Resources.
    /// </summary>
    public static GameObject LoadGameObject(string path)
    {
        InterfaceScript.Log("[Loader] " + path + " yükleniyor.");
        return (GameObject)Object.Instantiate(Resources.Load(path));
    }
}
