/*
 * Lets the user drag an object in AR mode along a plane facing the camera, changing only its local
 * depth, and shows the flechasGO arrows until a drag starts. Update handles input and mode
 * switches, while startDrag arms the drag after a short hold.
 */
using UnityEngine;
using System.Collections;

public class dragableBody : MonoBehaviour
{
    private float dist;
    private Vector3 v3Offset;
    private Plane plane;
    private bool b_dragging;
    private bool b_fist_frame_AR = true;
    private bool b_fist_frame_noAR = true;
    public GameObject flechasGO;
    private float ini_time;

	void Update()
	{
        if (AppPlayerPrefs.AR)
        {
            // The two first-frame flags reset each other, so the arrows are toggled once per
            // switch between AR and non-AR rather than every frame.
            if (b_fist_frame_AR)
            {
                flechasGO.SetActive(true);
                b_fist_frame_AR = false;
                b_fist_frame_noAR = true;
            }

            if (Input.GetMouseButtonDown(0))
            {
                gameObject.GetComponent<BoxCollider>().enabled = false;
                b_dragging = false;
                StartCoroutine(startDrag());
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Stopping the coroutine means a press released within 0.2 seconds never starts a
                // drag.
                StopAllCoroutines();
                b_dragging = false;
            }

            if (b_dragging)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                float dist;

                plane.Raycast(ray, out dist);

                Vector3 newPos = ray.GetPoint(dist);

                Vector3 oldPos = transform.localPosition;

                transform.position = newPos + v3Offset;

                float delta = 1.0f;

                // Only local z keeps the drag result: x and y are restored and z is clamped, so a
                // computed local z of -2 becomes -1.5.
                float z = Mathf.Clamp(transform.localPosition.z, -1.5f * delta, -0.25f * delta);
                transform.localPosition = new Vector3(oldPos.x, oldPos.y, z);
            }
            else
                gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            if (b_fist_frame_noAR)
            {
                flechasGO.SetActive(false);
                b_fist_frame_noAR = false;
                b_fist_frame_AR = true;
            }

            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

	IEnumerator startDrag()
	{
        yield return new WaitForSeconds(0.2f);

        gameObject.GetComponent<BoxCollider>().enabled = true;
        b_dragging = true;

        yield return new WaitForEndOfFrame();

        // The plane passes through the object and faces along the camera view. The offset keeps
        // the grab point under the pointer instead of snapping the object's centre to it.
        plane.SetNormalAndPosition(Camera.main.transform.forward, transform.position);

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        float dist;

        plane.Raycast(ray, out dist);

        v3Offset = transform.position - ray.GetPoint(dist);

        flechasGO.SetActive(false);
	}
}
