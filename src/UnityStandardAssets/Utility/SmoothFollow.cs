using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public int[] cameraFarPlaneRange;
        public float cameraClipDistance;

        // Adjust for camera zooming
        public float distance = 10.0f;
        public float height = 5.0f;
        public Vector2 heightLimits = new Vector2(0.1F, 3.5F);

        public Vector2 distanceLimits = new Vector2(2, 6);

        public float Touch_Horizontal_OffsetValue = 70;
        public float Touch_Vertical_OffsetValue = 400;

        [SerializeField]
        public Transform target;

        public float RotationY;

        public float targetDistance;

        public float rotationDamping;
        public float heightDamping;

        public bool Free;


        private PlayerController player_controller;

        private float lastDistance;
        private float lastHeight;

       
       
     

        
        private void Start()
        {
            // With one entry or fewer, index 0 is used, so at least one far-plane value is needed.
            int rangeArrayIndex = 0;

            // handle values if more than one value is set on camera farClipPlane ranges
            if(cameraFarPlaneRange.Length > 1)
            {
                // clamp the desired index from possible indexes to available indexes
                rangeArrayIndex = Mathf.Clamp(DeviceSpecificationCheck.currentQualityIndex, 0, cameraFarPlaneRange.Length - 1);
            }
            // get the target index value based on device quality level
            GetComponent<Camera>().farClipPlane = cameraFarPlaneRange[rangeArrayIndex];

            targetDistance = distanceLimits.y;
            // Starting height and distance are kept as the rest pose the camera eases back to.
            lastHeight = height;
            lastDistance = distance;
        }


        private void FixedUpdate()
        {
            if (!target)
                return;

            // Looked up once on the target's parent, which must carry a PlayerController.
            if (!player_controller)
                player_controller = target.parent.gameObject.GetComponent<PlayerController>();
           

            // While the player has y input, distance, height and free-look yaw ease back to rest;
            // at 0.02 s per step, each closes 4% of the gap.
            if (player_controller.y > 0 || player_controller.y < 0)
            {
                distance = Mathf.Lerp(distance, lastDistance, Time.deltaTime * 2);
                height = Mathf.Lerp(height, lastHeight, Time.deltaTime * 2);

                RotationY = Mathf.Lerp(RotationY, 0, Time.deltaTime * 2);
            }


                // Full touch deflection adds 1/70 degree of yaw, or 0.0025 height, per step.
                RotationY += ETCInput.GetAxis("HorizontalFreeLook") / Touch_Horizontal_OffsetValue;
            height += ETCInput.GetAxis("VerticalFreeLook") / Touch_Vertical_OffsetValue;

            // Height stays between 0.41 and 3.5 above the target.
            if (height >3.5f)
            {  height =3.5f; }
            if (height < 0.41)
            { height = 0.41f; }

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
           
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

           
            // Damp the rotation around the y-axis
            if (!Free)
            { 
                // In Free mode yaw and height stay where they are, and only the horizontal
                // position follows the target.
                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle + RotationY, rotationDamping * Time.deltaTime);
            }

            // Damp the height
            if (!Free)
            {

                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            }

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // At yaw 0 and distance 10, the camera sits 10 units along -Z from the target.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
            // Always look at the target
            if (!Free)
            { 
                transform.LookAt(target);
            }
        }

        void resetY()
        {
            // Values past ±360 reset to 0, and values past ±180 jump to the opposite bound, so 200
            // becomes -180.
            if (RotationY > 360)
            {
                RotationY = 0;
            }
            else if (RotationY < -360)
            {
                RotationY = 0;
            }
            if (RotationY > 180)
            {
                RotationY = -180;
            }
            if (RotationY < -180)
            {
                RotationY = 180;
            }
        }

    }
}
