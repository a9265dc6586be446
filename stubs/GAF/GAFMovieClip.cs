// Stand-in for the GAF animation player (GAF.Core.GAFMovieClip): keeps the sequence and wrap mode it was given.
using UnityEngine;

namespace GAF.Core
{
    public enum GAFWrapMode
    {
        Once,
        Loop
    }

    public class GAFMovieClip : MonoBehaviour
    {
        public string sequence { get; private set; }
        public GAFWrapMode wrapMode { get; private set; }

        public void setSequence(string sequenceName, bool playImmediately = false)
        {
            sequence = sequenceName;
        }

        public void setAnimationWrapMode(GAFWrapMode mode)
        {
            wrapMode = mode;
        }
    }
}
