// Stand-in for Unity (part: UnityEngine.Timeline - the activation track). Not the real engine: no
// track asset; a behaviour beside the director switches the track's target on at the director's end.
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    /// <summary>Stands in for a Timeline activation track: the target is switched on once the director has played to the end.</summary>
    public class ActivationTrack : MonoBehaviour
    {
        public PlayableDirector director;
        public GameObject target;

        void Update()
        {
            if (director.state == PlayState.Playing && director.time >= director.duration && !target.activeSelf)
                target.SetActive(true);
        }
    }
}
