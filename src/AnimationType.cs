public enum AnimationType
{
    Walk,
    Idle, //站立   
    IdleA,
    Active, //行动准备
    Hit,
    HitA,
    Att,
    Win, //胜利
    Lose, //失败
    /// <summary>
    /// Count must stay last so its value, 8, equals the number of animations.
    /// </summary>
    Count, //动画数量
}
