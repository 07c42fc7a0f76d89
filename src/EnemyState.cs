/// <summary>
/// 敌人状态
/// </summary>
public enum EnemyState
{
    Idle
}
