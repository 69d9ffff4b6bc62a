/// <summary>
/// Formation targets; ToAny, being 0, is the default of an unset field.
/// </summary>
public enum FormationTypesTo
{
    ToAny, ToRandom, ToPrepared, Randomly
}
