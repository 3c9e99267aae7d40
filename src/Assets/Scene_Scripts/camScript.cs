using UnityEngine;

public class camScript : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float rotationDamping;
    [SerializeField]
    private float heightDamping;
    [SerializeField]
    private float distance = 10.0f;
    [SerializeField]
    private float height = 5.0f;

    /// <summary>
    /// LateUpdate runs after every Update, so the camera follows where the target ended up this
    /// frame. It does nothing while no target is assigned.
    /// </summary>
    private void LateUpdate()
    {
        if (!target)
        {
            return;
        }
        int offsetRot;
        if (target.eulerAngles.y<91)
        {
            if (target.eulerAngles.y>89)
            {
                offsetRot = -160;
            }
            else {
                offsetRot = -160;
            }
        }else if(target.eulerAngles.y<271)
        {
            if (target.eulerAngles.y > 269)
            {
                offsetRot = -160;
            }
            else
            {
                offsetRot = -160;
            }
        }
        else
        {
            offsetRot = -160;
        }
        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y + offsetRot;
        var wantedHeight = target.position.y + height;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = new Vector3(target.position.x, target.position.y, target.position.z);
        // This puts the camera distance units behind the damped heading. The y set just above is
        // then overwritten by the damped height.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
