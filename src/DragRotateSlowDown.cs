using UnityEngine;

public class DragRotateSlowDown : MonoBehaviour
{
  private Vector3 theSpeed;
  private Vector3 avgSpeed;
  private bool isDragging;
  private Vector3 targetSpeedX;
  public GameObject target;
  public float MinY;
  public float MaxY = 25f;
  public float perspectiveZoomSpeed = 0.5f;
  public float orthoZoomSpeed = 0.5f;

  void Start()
  {
  }


  /// <summary>
  /// Runs in LateUpdate so the camera orbits and aims at the target's position after it has moved
  /// this frame.
  /// </summary>
  void LateUpdate()
  {
    if (Input.touchCount > 0)
    {
      if (Input.GetTouch(0).phase == TouchPhase.Began)
      {
        if (Input.touchCount == 1)
        {
          isDragging = true;
        }
        else if (Input.touchCount == 2)
        {
        }
      }
    }

    if (Input.GetMouseButton(0))// mysz - uproszczenie
    {
      isDragging = true;
    }

    // Drag
    if (Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
    {
      if (isDragging && Input.touchCount > 0)
      {
        // Horizontal drag is divided by 10 and vertical drag by 20. For example, a 40 px swipe to
        // the right gives theSpeed.x = -4. The average moves Time.deltaTime * 2 toward it, about
        // 3% per frame at 60 fps.
        theSpeed = new Vector3(-Input.GetTouch(0).deltaPosition.x / 10, Input.GetTouch(0).deltaPosition.y / 20, 0);
        avgSpeed = Vector3.Lerp(avgSpeed, theSpeed, Time.deltaTime * 2);
      }
      else
      {
        theSpeed = new Vector3(0, 0, 0);
      }
    }
    else
    {
      if (isDragging)
      {
        theSpeed = avgSpeed;
        isDragging = false;
      }

      theSpeed = Vector3.Lerp(theSpeed, new Vector3(0, 0, 0), Time.deltaTime * 2);
    }


    // Orbits around the target's vertical axis by -50 * dt * x degrees. For example, x = -4 at 60
    // fps turns the camera about 3.3 degrees.
    Camera.main.transform.RotateAround(target.transform.position, Vector3.up, -50 * Time.deltaTime * theSpeed.x);
    // A positive theSpeed.y moves the camera down in world space.
    Camera.main.transform.Translate(Vector3.up * theSpeed.y * -1, Space.World);
    // The height is clamped to MinY..MaxY before LookAt, so the aim is taken from the clamped
    // position.
    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Mathf.Clamp(Camera.main.transform.position.y, MinY, MaxY), Camera.main.transform.position.z);

    Camera.main.transform.LookAt(target.transform);

    // Zoom
    if (Input.touchCount == 2)
    {
      // Store both touches.
      Touch touchZero = Input.GetTouch(0);
      Touch touchOne = Input.GetTouch(1);

      // Find the position in the previous frame of each touch.
      Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
      Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

      // Find the magnitude of the vector (the distance) between the touches in each frame.
      float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
      // Needs a Camera component on this same object; GetComponent<Camera>() is used without a
      // null check.
      float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

      // Find the difference in the distances between each frame.
      float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

      // If the camera is orthographic...
      if (GetComponent<Camera>().orthographic)
      {
        // ... change the orthographic size based on the change in distance between the touches.
        GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

        // Make sure the orthographic size never drops below 20.
        GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 20f);
      }
      else
      {
        // Otherwise change the field of view based on the change in distance between the touches.
        GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

        // Clamp the field of view to make sure it's between 6 and 40.
        GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, 6f, 40f);
      }
    }
  }

}
