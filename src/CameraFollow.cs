/*
 * Eases the camera toward a target object in the physics step and keeps the camera's own z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject target;
    public float speed = 1;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        // Looks the player up by name whenever the target is missing, such as after the old player
        // object was destroyed.
        if (target == null) {
            target = GameObject.Find("Player");
        }

        Vector2 current = new Vector2(transform.position.x, transform.position.y);
        Vector2 targetPosition = new Vector2(target.transform.position.x, target.transform.position.y);
        // Each step closes a fixed share of the gap: with speed 1 and a 0.02 s step, the camera
        // moves 2% of the way.
        current = Vector2.Lerp(current, targetPosition, Time.fixedDeltaTime * speed);

        transform.position = new Vector3(current.x, current.y, transform.position.z);
    }
}
