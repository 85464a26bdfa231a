/*
 * Orbits a camera around a target about the world up axis at speed degrees per second, keeping it
 * aimed at the target; missing references fall back to the main camera and this object.
 */
using UnityEngine;

public class RotateCameraAround : MonoBehaviour
{
    public GameObject cam;
    public Transform ObjectLookAt;
    public float speed = 10f;

    void Start()
    {
        if (!cam)
        {
            cam = Camera.main.gameObject;
        }
        if (!ObjectLookAt)
        {
            ObjectLookAt = transform;
        }
    }

    void Update()
    {
        if (cam)
        {
            cam.transform.LookAt(ObjectLookAt);
            cam.transform.RotateAround(ObjectLookAt.position, new Vector3(0, 1, 0), speed * Time.deltaTime);
        }
    }
}
