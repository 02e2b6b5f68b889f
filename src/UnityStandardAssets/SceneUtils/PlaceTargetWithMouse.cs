using System;
using UnityStandardAssets.Cameras;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.SceneUtils
{
    using UnityEngine;

    // this script is used in demo scenes, to enable placing a target
    // wherever the mouse clicks (by casting a ray from the camera).

    // this allows placement of a moving target and the ability to instantly move whatever 
    // AI follow the target to that position.

    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;              // the game  object that has the AI follow script that will follow the target
        public float surfaceOffset = 1.5f;          // the amount  to project back towards the camera from where the ray hit.
        

        void Update ()
        {
            
                // GetMouseButtonDown is true only on the press frame, so a held button places
                // once.
                if (!Input.GetMouseButtonDown(0))
                {
                    return;
                }

              // Camera.main needs a camera tagged MainCamera.
              Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // cast a ray into the scene from the mouse click position:
                RaycastHit hit;
                // A miss changes nothing. A hit at (0,0,0) on an upward-facing floor with offset
                // 1.5 puts the object at (0,1.5,0).
                if (!Physics.Raycast(ray, out hit))
                {
                    return;
                }
                // set this object position to the point hit by the ray, with a slight offset.
                transform.position = hit.point + hit.normal*surfaceOffset;
                // if required, set the target of the AI to be this object root transform
                if (setTargetOn != null)
                {
                    // By default SendMessage logs an error if nothing on that object has
                    // SetTarget.
                    setTargetOn.SendMessage("SetTarget", transform);
                }
        }

    }
}
