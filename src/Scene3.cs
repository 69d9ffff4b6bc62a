/// <summary>
/// Track whose variant is Scene3, routing it to the third scenery pool.
/// </summary>
public class Scene3 : Track
{
	protected override void Start() 
	{ 
		base.Start();
	}

	public override RoadElementVariants GetRoadElementVariant()
	{
		return RoadElementVariants.Scene3;
	}
}
