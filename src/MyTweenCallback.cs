/// <summary>
/// 有无参回调
/// </summary>
public delegate void CallBack();
/// <summary>
/// Generic overloads pass one, two or three typed arguments instead of none.
/// </summary>
public delegate void CallBack<T>(T t);
public delegate void CallBack<T, V>(T t, V v);
public delegate void CallBack<T, V, U>(T t, V v, U u);
