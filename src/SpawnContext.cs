/// <summary>
/// 生成上下文. SpawnManager only declares a field of this type.
/// </summary>
public class SpawnContext
{
}
