/*
 * Track variant that reports RoadElementVariants.Scene1 and keeps the base start-up.
 */
using UnityEngine;

public class Scene1 : Track
{
    protected override void Start()
    {
        base.Start();
    }

    public override RoadElementVariants GetRoadElementVariant()
    {
        return RoadElementVariants.Scene1;
    }
}
