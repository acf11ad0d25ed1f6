// Stand-in for the Curvy spline asset's SplineController: nothing moves along a spline; enabled is all
// that is used.
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : Behaviour
    {
    }
}
