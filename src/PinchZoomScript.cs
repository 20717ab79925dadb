/*
 * Zooms the attached camera by changing its field of view from a two-finger pinch or the mouse
 * wheel, clamped between minField and maxField. Nothing happens while the static allowZoom is
 * false. Any zoom sets the static interact flag, which this class never clears.
 */
using UnityEngine;

public class PinchZoomScript : MonoBehaviour
{
	public static bool interact;
	
	public float perspectiveZoomSpeed = 0.5f;
    public float orthoZoomSpeed = 0.5f;      
	public static bool allowZoom = false;
	
	public float minField = 10;
	public float maxField = 60;

    void Update()
    {
        if (Input.touchCount == 2 && allowZoom)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
			interact = true;
			
            // Subtracting deltaPosition recovers last frame's positions. Example: fingers 200 px
            // apart before and 180 now give a diff of 20, times 0.5, so the view widens by 10.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
            
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
            
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
			GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView,minField,maxField);
        }
		
		//IF COMPUTER
		if(allowZoom){
			if (Input.GetAxis("Mouse ScrollWheel") < 0)
			{
				interact = true;
				// Each wheel frame shifts the field of view by a fixed 2 degrees.
				GetComponent<Camera>().fieldOfView += 2f;
				GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView,minField,maxField);
				
			}
			if (Input.GetAxis("Mouse ScrollWheel") > 0)
			{
				interact = true;
				GetComponent<Camera>().fieldOfView -= 2f;
				GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView,minField,maxField);
			}
		}
    }
}
