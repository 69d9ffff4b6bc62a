/// <summary>
/// Kinds of formation; Empty, being 0, is the default of an unset field.
/// </summary>
public enum FormationTypes
{
    Empty, Random, Prepared
}
