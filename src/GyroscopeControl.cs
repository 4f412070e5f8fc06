/*
 * Turns the device gyroscope into camera rotation and plays a warning clip while a target lies
 * outside the camera's view cone. Start wraps the camera in a new container, which EnableGyroscope
 * tilts when a gyroscope exists. Update then applies the gyroscope attitude every frame and starts
 * or stops the clip based on IsEnemyOutOfView.
 */
using UnityEngine;
using UnityEngine.UI;

    public class GyroscopeControl : MonoBehaviour
    {
        bool gyroscopeEnable;
        Gyroscope gyroscope;
        GameObject cameraContainer;
        Quaternion rotation;
        public float angleV = 45f;
        [SerializeField]  GameObject enemy;
        AudioSource ISeeYou;
        public AudioClip[] clips;
        void Start ()
        {
            cameraContainer = new GameObject("CameraContainer");
            cameraContainer.transform.position = transform.position;
            transform.SetParent(cameraContainer.transform);
            gyroscopeEnable = EnableGyroscope();
            ISeeYou = GetComponent<AudioSource>();
        }

        void Update()
        {
            if (gyroscopeEnable)
            {
                // The attitude is right-multiplied by a 180-degree turn about z, and this local
                // rotation combines with the container's fixed tilt.
                transform.localRotation = gyroscope.attitude * rotation;
            }

           
            if (IsEnemyOutOfView() == true) {
                // Restarts only after the clip ends, so it loops without cutting itself off.
                if (ISeeYou.isPlaying == false) {
                ISeeYou.clip = clips[0];
                ISeeYou.Play();
                }              
            }
            else {
                ISeeYou.Stop();
            }
        }

        private bool EnableGyroscope() {
            if (SystemInfo.supportsGyroscope) {
                gyroscope = Input.gyro;
                gyroscope.enabled = true;
                cameraContainer.transform.rotation = Quaternion.Euler(90f, 90f, 0);
                rotation = new Quaternion(0, 0, 1, 0);
                return true;
            }
            return false;
        }

  private bool IsEnemyOutOfView() {

        Quaternion enemyRotation = Quaternion.LookRotation(enemy.transform.position - transform.position);
        // Compares whole rotations, so roll differs too: a target 30 degrees off-axis, plus camera
        // roll, can still exceed 45.
        float angle = Quaternion.Angle(enemyRotation, transform.rotation);
        if(angle > angleV)   
        return true;        
        return false;
    }
}
