/// <summary>
/// Formation difficulties; Empty, being 0, is the default of an unset field.
/// </summary>
public enum FormatoinDifficultyType
{
    Empty, Training, Level1, Difficulty1, Difficulty2, Difficulty3
}
