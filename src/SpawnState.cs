/// <summary>
/// 生成状态
/// </summary>
public enum SpawnState
{
    NeverSpawn,
    Spawning,
    HadSpawn,
    Refresh
}
