// Stand-in for EZ Camera Shake: the camera's shaker moves it at random within the magnitude for the
// fade-in plus fade-out time, then puts it back.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        Vector3 restPosition;
        float magnitude, remaining;

        void Awake() { Instance = this; }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (remaining <= 0) restPosition = transform.localPosition;
            this.magnitude = magnitude;
            remaining = fadeInTime + fadeOutTime;
        }

        void Update()
        {
            if (remaining <= 0) return;
            remaining -= Time.deltaTime;
            transform.localPosition = remaining > 0 ? restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * (magnitude / 100) : restPosition;
        }
    }
}
