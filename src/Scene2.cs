/*
 * Track variant that reports RoadElementVariants.Scene2 and keeps the base start-up.
 */
using UnityEngine;

public class Scene2 : Track
{
    protected override void Start()
    {
        base.Start();
    }

    public override RoadElementVariants GetRoadElementVariant()
    {
        return RoadElementVariants.Scene2;
    }
}
