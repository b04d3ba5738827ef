/*
 * Spins the object steadily about the z axis.
 */
using UnityEngine;

public class DangerousCircle : MonoBehaviour
{
    void Update()
    {
        // The turn is scaled by frame time, so it is 25 degrees per second at any frame rate.
        transform.Rotate(Vector3.forward, -25 * Time.deltaTime);
    }
}
