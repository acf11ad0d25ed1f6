// Stand-in for Standard Assets' image effect MotionBlur: nothing is drawn; enabled is all that is used.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : Behaviour
    {
    }
}
