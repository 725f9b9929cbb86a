// Namespaces that the game's files name in their using lines and that hold nothing those files need.
namespace ConfigSystem { }
namespace UnityEngine.UI { }
namespace UnityEngine.Rendering { }
