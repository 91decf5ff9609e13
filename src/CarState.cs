/// <summary>
/// 汽车的状态
/// </summary>
public enum CarState {
    /// <summary>
    /// 上轨道运行的状态
    /// </summary>
    Run,
    /// <summary>
    /// 全部停止的状态
    /// </summary>
    stay,
    /// <summary>
    /// 无敌状态
    /// </summary>
    Invincible,
    /// <summary>
    /// 赢了的状态
    /// </summary>
    Win,
    /// <summary>
    /// 游戏结束
    /// </summary>
    GameOver,
    /// <summary>
    /// 加速冲刺的无敌状态
    /// </summary>
    SprintInvincible,
    /// <summary>
    /// 开发测试，开启无敌状态
    /// </summary>
    TestInvincible,
}
