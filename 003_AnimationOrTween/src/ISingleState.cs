/// <summary>
/// 单一状态类（只能有一个状态）接口类
/// </summary>
public interface ISingleState
{
    /// <summary>
    /// Arguments arrive untyped, so callers and implementations must agree on order and types.
    /// </summary>
    void Enter(params object[] args);
    void Update();
    void Leave();
    void Reset(params object[] args);
}
