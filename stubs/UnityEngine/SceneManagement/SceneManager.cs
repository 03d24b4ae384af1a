// Stand-in for the Unity engine (not Unity itself): scene loading, which the host's Engine carries out.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame; a name not registered loads nothing.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.IsRegistered(sceneName))
                Engine.pending = sceneName;
            else
                Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added " +
                                        "to the build settings or the AssetBundle has not been loaded.");
        }
    }
}
