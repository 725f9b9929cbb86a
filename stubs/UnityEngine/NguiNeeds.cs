// Stand-in for the Unity engine types that NGUI's stand-in (stubs/NGUI) needs and the engine files lack: a font.
namespace UnityEngine
{
    /// <summary>A font asset; nothing is rendered, so asking for characters does nothing.</summary>
    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters) { }
    }
}
