/// <summary>
/// Road element variants; RoadMain, being 0, is the default of an unset field.
/// </summary>
public enum RoadElementVariants
{
    RoadMain, Scene1, Scene2, Scene3
}
