/*
 * Base for track types, with a static Instance and virtual hooks. The hooks do nothing, or return
 * 0 or a fixed finish z, unless a subclass such as Road2Track overrides them.
 */
using UnityEngine;

public class TrackBase : MonoBehaviour
{
    public GameDifficultySwitchingParameters gameDifficultySwitchingParameters;

    static TrackBase instance;
    public static TrackBase Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Each Awake overwrites Instance, so the most recently awakened track wins. Subclasses that
    /// override Awake must call this to register.
    /// </summary>
    protected virtual void Awake()
    {
        instance = this;
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    public virtual void ClearFormationsNearSnake(Vector3 position)
    {
    }

    public virtual void SwitchCamera()
    {
    }

    public virtual float GetNormalizedMapPosition(Vector3 point)
    {
        return 0f;
    }

    public virtual void BlurIn()
    {
    }

    public virtual void BlurOut()
    {
    }

    public virtual void ReinitializeFormations()
    {
    }

    /// <summary>
    /// Default finish z used when a subclass does not override this.
    /// </summary>
    public virtual float GetFinishPosition()
    {
        return 1550f;
    }
}
