/*
 * Gyroscope and touch camera control: device tilt turns the view and a held touch moves it along
 * its facing direction. Start enables the gyroscope when the device has one and stores its
 * attitude. Each Update, if GameConfig.nGyro is set and no finger is down, the change in attitude
 * since the previous frame is added to rotationX (yaw) and rotationY (pitch). The stored attitude
 * is refreshed even when the change is not applied, so no turn builds up while touching or
 * switched off. The view is then rebuilt from the two accumulated angles.
 */
using UnityEngine;

public class FlyThrough : MonoBehaviour
{
	float lookSpeed = 15;
	float moveSpeed = 1;
	
	private float rotationX = 0;
	private float rotationY = 0;
        private Gyroscope gyro; 
        private bool gyroBool = false;
        private Quaternion wuQua;
        private Quaternion nQua;

   private void OnEnable()
        {
           // Handlers are added on enable and removed on disable and destroy; removing with a new
           // delegate works because delegates match by target and method.
           EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(On_TouchStart);
            EasyTouch.On_TouchDown += new EasyTouch.TouchDownHandler(On_TouchDown);
            EasyTouch.On_TouchUp += new EasyTouch.TouchUpHandler(On_TouchUp);
        }


     private void OnDisable()
        {
            UnsubscribeEvent();
        }

        private void OnDestroy()
        {

            UnsubscribeEvent();
        }




        private void UnsubscribeEvent()
        {
            EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(On_TouchStart);
            EasyTouch.On_TouchDown -= new EasyTouch.TouchDownHandler(On_TouchDown);
            EasyTouch.On_TouchUp -= new EasyTouch.TouchUpHandler(On_TouchUp);
        }








        void Start()
        {
            gyroBool = SystemInfo.supportsGyroscope;
            if (gyroBool)
            {
                gyro = Input.gyro;
                gyro.enabled = true;
                wuQua = gyro.attitude;
            }
        }

    void Update()
        {
            if (gyroBool && GameConfig.nGyro)
            {

                if (EasyTouch.GetTouchCount() == 0)
                {
                    if (!gyro.enabled)
                    {
                        gyro.enabled = true;
                    }
                    // Inverse(previous) * current is the rotation made since the last frame; a 2
                    // degree change in y adds -8 to rotationX.
                    nQua = Quaternion.Inverse(wuQua);
                    nQua *= gyro.attitude;

                    float nx = nQua.eulerAngles.x;
                    float ny = nQua.eulerAngles.y;

                   rotationX += -ny * 4;
                   rotationY += nx * 3;

                }
                wuQua = gyro.attitude;
            }
            else if (gyroBool)
            {
                wuQua = gyro.attitude;
            }

            
            //camera视图旋转
            transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
            // Yaw about world up comes first, then pitch about the rotated left axis; both are
            // total angles, so rebuilding each frame avoids compounding.
            transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);


  }     
        
        
        
        
        
        

    /// <summary>
    /// At the start of the touch.
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    void On_TouchStart(Gesture gesture)
    {
    }

    /// <summary>
    /// During the touch.
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    void On_TouchDown(Gesture gesture)
    {
        float xscreenwit = Screen.width;
        float yscreenhi = Screen.height;
        Vector2 touchPosition = gesture.position;
        // The right half of the screen moves forward and the left half moves backward.
        if (touchPosition.x > xscreenwit / 2)
        {
            // With moveSpeed 1 the factor 30 gives 30 units per second while the touch lasts,
            // scaled by deltaTime per event.
            transform.position += transform.forward * moveSpeed * Time.deltaTime * 30;
        }
        else{
            transform.position -= transform.forward * moveSpeed * Time.deltaTime * 30;
        }

     }

    /// <summary>
    /// At the end of the touch.
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    void On_TouchUp(Gesture gesture)
    {
    }



}
