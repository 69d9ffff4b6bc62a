// Stand-in for Unity (part: UnityEngine.Playables - PlayableDirector, PlayableAsset). Not the real
// engine: a director only keeps a clock over its asset's duration; nothing is animated.
using System;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing, Delayed }
    public enum DirectorWrapMode { Hold, Loop, None }
    public enum DirectorUpdateMode { DSPClock, GameTime, UnscaledGameTime, Manual }

    // Unity's duration is read-only and comes from the asset's tracks; here the host sets it.
    public class PlayableAsset : ScriptableObject
    {
        double _duration;
        public virtual double duration { get => _duration; set => _duration = value; }
    }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        public DirectorWrapMode extrapolationMode = DirectorWrapMode.Hold;
        public DirectorUpdateMode timeUpdateMode = DirectorUpdateMode.GameTime;
        public bool playOnAwake;
        public double initialTime;
        double _time;
        [NonSerialized] PlayState _state = PlayState.Paused;
        [NonSerialized] int _lastFrame = -1;
        public event Action<PlayableDirector> played, paused, stopped;

        public double duration => playableAsset != null ? playableAsset.duration : 0;
        public PlayState state => _state;
        public double time { get => _time; set => _time = value; }
        public int evaluations { get; private set; }

        public void Play() { _state = PlayState.Playing; _lastFrame = Time.frameCount; Track(); played?.Invoke(this); }
        public void Play(PlayableAsset asset) { playableAsset = asset; Play(); }
        public void Play(PlayableAsset asset, DirectorWrapMode mode) { extrapolationMode = mode; Play(asset); }
        public void Pause() { if (_state != PlayState.Playing) return; _state = PlayState.Paused; paused?.Invoke(this); }
        public void Resume() { _state = PlayState.Playing; _lastFrame = Time.frameCount; Track(); }
        public void Stop()
        {
            bool was = _state == PlayState.Playing;
            _state = PlayState.Paused; _time = initialTime;
            if (was) stopped?.Invoke(this);
        }
        public void Evaluate() => evaluations++;
        public void RebuildGraph() { }

        void Track() { if (!Engine.directors.Contains(this)) Engine.directors.Add(this); }

        // Called once per frame step by the engine while playing.
        internal void Tick(float dt)
        {
            if (_state != PlayState.Playing || _lastFrame == Time.frameCount) return;
            if (!enabled || _destroyed || !_go.IsLive) return;
            _time += dt;
            double d = duration;
            if (_time >= d)
            {
                if (extrapolationMode == DirectorWrapMode.Loop && d > 0) _time %= d;
                else if (extrapolationMode == DirectorWrapMode.Hold) _time = d;
                else { _time = d; Stop(); }
            }
        }
    }
}
