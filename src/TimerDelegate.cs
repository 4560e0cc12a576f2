/// <summary>
/// 计时器回调
/// </summary>
/// <param name="currCount">当前执行次数</param>
/// <param name="millisecond">上一次执行到目前的毫秒数</param>
public delegate void OnTimerDelegate(int currCount, float millisecond = 0.0f);
