// Stand-in for Unity's animation, sprites, lines and sound (UnityEngine). Nothing is drawn or heard:
// each part keeps what the scripts set, so that the host and tests can read it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>The clips an Animator can play, each named as its state.</summary>
    public sealed class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public sealed class Animator : Behaviour
    {
        /// <summary>Every state played, in order.</summary>
        public readonly List<string> played = new List<string>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public string currentState => played.LastOrDefault();
        public bool playbackStopped { get; private set; }

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            played.Add(stateName);
            playbackStopped = false;
        }

        public void StopPlayback() => playbackStopped = true;

        /// <summary>The clip of the state now playing, when the controller has one of that name.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            // layerIndex is ignored, and a clip counts only when its name equals the last played
            // state. Unity reads the given layer, where a state may play a clip of any name.
            var clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == currentState);
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip } };
        }
    }

    public sealed class Sprite : Object { }

    public sealed class Material : Object
    {
        public Material() { }
        /// <summary>
        /// The copy keeps only the texture offset; Unity's copy constructor copies the shader and
        /// all properties.
        /// </summary>
        public Material(Material source) { mainTextureOffset = source.mainTextureOffset; }

        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get; set; } = new Material();
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public int positionCount
        {
            get => positions.Count;
            set
            {
                while (positions.Count < value) positions.Add(Vector3.zero);
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }

        public void SetVertexCount(int count) => positionCount = count;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called; in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
