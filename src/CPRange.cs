/// <summary>
/// The tournament leagues by combat power: under 1000, 2000, 4000, 8000, and above.
/// </summary>
public enum CPRange
{
    Range_1,
    Range_2,
    Range_3,
    Range_4,
    Range_5
}
