// Stand-in for UnityEngine.AudioSource (not the engine): makes no sound; records that it played.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}
