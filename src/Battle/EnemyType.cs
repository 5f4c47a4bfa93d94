/// <summary>
/// Kind of enemy a plane is; no kind is named by the scripts yet.
/// </summary>
public enum EnemyType
{
}
