/// <summary>
/// One level's button in the level list.
/// </summary>
public interface ILevelItem
{
    void Initialize();
}
