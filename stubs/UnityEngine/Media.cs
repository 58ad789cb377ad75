// Stand-in for Unity's Animator (states recorded, animation events fired after their time), AudioSource, ParticleSystem and SpriteRenderer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        List<(string state, float time, string method)> events = new List<(string, float, string)>();
        [NoCopy] float elapsed;
        [NoCopy] int plays;
        [field: NoCopy] public string CurrentState { get; private set; }
        public float speed { get; set; } = 1;

        // an animation event of a state's clip: after time seconds of that state, SendMessage(method) on this object
        public void AddEvent(string state, float time, string method) => events.Add((state, time, method));

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateName == CurrentState && float.IsNegativeInfinity(normalizedTime)) return;
            CurrentState = stateName;
            elapsed = 0;
            plays++;
        }
        /// <summary>
        /// The normalizedTransitionDuration argument is ignored, so the state switches at once
        /// through Play. Unity blends into the new state over that duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
        public void SetTime(double time) { elapsed = (float)time; plays++; }

        internal bool Pending => enabled && speed > 0 && events.Any(e => e.state == CurrentState && e.time >= elapsed);

        internal void Tick(float dt)
        {
            if (CurrentState == null) return;
            float from = elapsed;
            elapsed += dt * speed;
            int p = plays;
            foreach (var e in events.ToArray())
                if (p == plays && e.state == CurrentState && e.time >= from && e.time < elapsed) gameObject.SendMessage(e.method);
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = isActiveAndEnabled;
        /// <summary>
        /// The delay argument is ignored, so playback starts at once. Unity's Play(ulong) waits for
        /// that delay before it starts.
        /// </summary>
        public void Play(ulong delay) => Play();
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public bool isPaused { get; private set; }
        public Color startColor { get; set; } = Color.white;
        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
    }

    public class Renderer : Component { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
