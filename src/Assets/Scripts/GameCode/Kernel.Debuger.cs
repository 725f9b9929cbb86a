namespace Kernel {
    /// <summary>
    /// Kernel 命名空间下的 Debuger, 即全局的 Debuger
    /// </summary>
    public class Debuger : global::Debuger {
    }
}
