/// <summary>
/// Languages; Russian is 0, so an unset field means Russian.
/// </summary>
public enum Languages
{
    Russian = 0,
    English = 1
}
