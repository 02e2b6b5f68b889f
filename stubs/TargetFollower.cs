// Stand-in for the Standard Assets camera follower, not its code: written from the one caller,
// PlaceTargetWithMouse, which hands it a target with SendMessage("SetTarget", transform).
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class TargetFollower : MonoBehaviour
    {
        Transform m_Target;

        public void SetTarget(Transform target)
        {
            m_Target = target;
        }

        void Update()
        {
            if (m_Target != null)
            {
                transform.position = m_Target.position;
            }
        }
    }
}
