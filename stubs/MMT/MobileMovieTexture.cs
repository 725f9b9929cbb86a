// Stand-in for Mobile Movie Texture (MMT), the video add-on: no video is decoded, so a movie that starts
// playing (Play, or on Start as the component does by default) ends on the next frame and fires onFinished.
using UnityEngine;

namespace MMT
{
    public class MobileMovieTexture : MonoBehaviour
    {
        public delegate void OnFinished(MobileMovieTexture sender);
        public event OnFinished onFinished;

        private bool playing;
        private int endFrame;

        private void Start() { Play(); }

        private void Update()
        {
            if (!playing || Time.frameCount < endFrame) return;
            playing = false;
            if (onFinished != null) onFinished(this);
        }

        public void Play()
        {
            playing = true;
            endFrame = Time.frameCount + 1;
        }

        public void Stop() { playing = false; }
    }
}
