namespace Kits
{
	/// <summary>
	/// Kits 命名空间下的 DelayManager, 即全局的 DelayManager (DelayedFn 同一个类型)
	/// </summary>
	public class DelayManager : global::DelayManager
	{
	}
}
