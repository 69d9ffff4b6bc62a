// Stand-in for Unity (part: UnityEngine.Playables - PlayableDirector, PlayableAsset). Not the real
// engine: a director only keeps a clock over its asset's duration; nothing is animated.
using System;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    // Unity's duration is read-only and comes from the asset's tracks; here the host sets it.
    public class PlayableAsset : ScriptableObject
    {
        double _duration;
        public virtual double duration { get => _duration; set => _duration = value; }
    }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        double _time;
        [NonSerialized] PlayState _state = PlayState.Paused;
        [NonSerialized] int _lastFrame = -1;

        public double duration => playableAsset != null ? playableAsset.duration : 0;
        public PlayState state => _state;
        public double time { get => _time; set => _time = value; }

        public void Play() { _state = PlayState.Playing; _lastFrame = Time.frameCount; Track(); }
        public void Evaluate() { }

        void Track() { if (!Engine.directors.Contains(this)) Engine.directors.Add(this); }

        // Called once per frame step by the engine while playing.
        internal void Tick(float dt)
        {
            if (_state != PlayState.Playing || _lastFrame == Time.frameCount) return;
            if (!enabled || _destroyed || !_go.IsLive) return;
            _time += dt;
            double d = duration;
            if (_time >= d) _time = d;
        }
    }
}
