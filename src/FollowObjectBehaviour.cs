/*
 * Keeps a camera on a target object, shifted by a 2D offset. Awake disables the component if the
 * object has no Camera or no target is set. Update then copies the target's position every frame.
 */
using UnityEngine;

public class FollowObjectBehaviour : MonoBehaviour
{
    [SerializeField]
    private GameObject target;

    [SerializeField]
    private Vector2 offset;

    private Camera localCamera;
    private Transform xform;

    private void Awake()
    {
        localCamera = GetComponent<Camera>();

        if (localCamera == null)
        {
            Debug.LogError("FollowObjectBehaviour -> Awake -> No camera component found on the current GameObject");
            enabled = false;
        }

        if (target == null)
        {
            Debug.LogError("FollowObjectBehaviour -> Awake -> target is null. Maybe you forgot to add it from editor?");
            enabled = false;
        }

        xform = transform;
    }

    private void Update()
    {
        if (target != null)
        {
            Vector3 updatedPosition = target.transform.position;

            updatedPosition.x += offset.x;
            updatedPosition.y += offset.y;

            // Only x and y follow the target. For example, target (3, 1, 0) with offset (0, 2) and
            // camera z -10 gives (3, 3, -10).
            updatedPosition.z = localCamera.transform.position.z;

            xform.position = updatedPosition;
        }
    }
}
