/// <summary>
/// Track whose variant is RoadMain, routing it to the road-piece pool.
/// </summary>
public class RoadMain : Track
{
	protected override void Start() 
	{ 
		base.Start();
	}

	public override RoadElementVariants GetRoadElementVariant()
	{
		return RoadElementVariants.RoadMain;
	}
}
