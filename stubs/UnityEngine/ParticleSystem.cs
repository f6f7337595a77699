// Stand-in for UnityEngine.ParticleSystem (not the engine): emits nothing; plays until stopped.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying = true;

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
