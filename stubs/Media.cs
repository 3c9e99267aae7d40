// Stand-in for the Unity engine, not Unity itself: renderers, sound, animation and text in the world; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public Color GetColor(string name) => colors.TryGetValue(name, out var value) ? value : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();

        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public string state;

        /// <summary>
        /// The layer and start time are ignored here; Unity uses them to choose the layer and where
        /// in the state to begin.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Sprite : Object { }
}
