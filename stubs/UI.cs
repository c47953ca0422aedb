// Stand-in for the Unity engine and its TextMeshPro package: the UI parts, events and scene loading
// that the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;

        public void AddListener(Action call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class RawImage : Component
    {
        public Texture texture;
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Each scene's name with the code that builds it, filled by the host.
        public static Dictionary<string, Action> buildSettings = new();

        // The scene replaces every object at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            if (!buildSettings.ContainsKey(sceneName))
            {
                Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Engine.pendingScene = sceneName;
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
