/*
 * Jitters the camera transform around the local position it had when the component was enabled.
 * While shake is positive it counts down by decreaseFactor per second. Once it reaches zero the
 * position is restored and the component disables itself, so setting shake and enabling the
 * component again starts a new shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;

    //Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.03f;
    public float decreaseFactor = 5f;

    public float shake;
    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
            camTransform = GetComponent(typeof(Transform)) as Transform;
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // With decreaseFactor 5, a shake of 1 lasts about 0.2 seconds.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            camTransform.localPosition = originalPos;
            this.enabled = false;
        }
    }
}
