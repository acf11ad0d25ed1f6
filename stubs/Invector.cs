// Stand-in for the Invector third-person controller asset: the motor's speed field, the on-screen
// joystick's axes (set by the host's stick) and the camera that follows the player once assigned.
using UnityEngine;

namespace Invector
{
    public class vThirdPersonMotor : MonoBehaviour
    {
        public float extraMoveSpeed;
    }
}

public class InvectorJoystick : MonoBehaviour
{
    public float xVal, yVal;
}

public class v3rdPersonCamera : MonoBehaviour
{
    Transform target;

    public void AssignPlayer()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        if (target != null)
        {
            transform.position = target.position + new Vector3(0, 2, -4);
        }
    }
}
