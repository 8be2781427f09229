// Stands in for the Unity engine: a sound; Play only counts, for the host to show.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public int timesPlayed;

        public void Play() { timesPlayed++; }
    }
}
