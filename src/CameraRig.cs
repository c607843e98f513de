/*
 * Detaches the camera from its parent at Awake and leaves a placeholder under the parent, set from
 * its transform. Each frame the camera follows that placeholder. With hardRig it copies the
 * rotation, otherwise its pitch sits halfway between the placeholder's and the original.
 */
using UnityEngine;

public class CameraRig : MonoBehaviour
{

    public bool hardRig;

    Transform rigReplacer;
    Vector3 originRotation;

    void Awake()
    {
        rigReplacer = new GameObject("rigReplacer").transform;

        rigReplacer.Set(transform);
        rigReplacer.SetParent(transform.parent);
        originRotation = transform.eulerAngles;

        transform.SetParent(null);
    }

    void Update()
    {
        transform.position = rigReplacer.position;

        if (hardRig)
            transform.rotation = rigReplacer.rotation;
        else
        {

            float xAngle;
            xAngle = Mathf.Lerp(rigReplacer.eulerAngles.x, originRotation.x, 0.5f);
            // Handles wraparound: a placeholder at 10° with an origin of 350° lerps from 370 to
            // 350, giving 360 rather than 180.
            if (rigReplacer.eulerAngles.x < 180 && originRotation.x > 180)
            {
                xAngle = Mathf.Lerp(rigReplacer.eulerAngles.x + 360, originRotation.x, 0.5f);
            }
            Quaternion rotation = Quaternion.Euler(rigReplacer.eulerAngles.Y(xAngle));
            transform.rotation = rotation;
        }
    }
}
