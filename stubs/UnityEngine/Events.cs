// Stand-in for Unity (part: UnityEngine.Events - UnityAction). Not the real engine:
// a plain delegate type.

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
