// A stand-in for the Unity engine's UI, scene, input system and TextMesh Pro parts that the game's scripts use.
// Not Unity's code; only what is called, done plainly.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float maxValue = 1f;
        private float current;

        /// <summary>
        /// Clamped between 0 and maxValue.
        /// </summary>
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0f, maxValue);
        }
    }

    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private event Action calls;

            public void AddListener(Action call) => calls += call;

            public void Invoke() => calls?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame, every object not kept by DontDestroyOnLoad goes and the host's builder for
        /// that name builds the scene.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        public bool isPressed { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }
}
