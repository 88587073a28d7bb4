/// <summary>
/// Difficulty levels as integer constants: Easy 0, normal 1, Hard 2.
/// </summary>
public static class Difficult
{
    public const int Easy = 0;
    public const int normal = 1;
    public const int Hard = 2;
}
