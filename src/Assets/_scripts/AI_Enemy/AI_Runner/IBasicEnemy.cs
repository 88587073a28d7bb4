/// <summary>
/// An empty marker interface with no members.
/// </summary>
public interface IBasicEnemy
{
}
