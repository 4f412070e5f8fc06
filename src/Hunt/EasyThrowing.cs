/*
 * Throws a ball with a vertical swipe and resets it to a camera-held start position. Init must
 * supply the presenter before touches are enabled, because Update and collisions call it. Update
 * records where a single touch began and, when it ends higher up, calls ThrowBall. ThrowBall turns
 * on gravity, applies a force scaled by the swipe, and schedules Reset after 1.5 seconds. Hitting
 * an object tagged Enemy plays a clip, tells the presenter, and resets sooner.
 */
using UnityEngine;

namespace Hunt
{
    public class EasyThrowing : MonoBehaviour
    {
        [SerializeField] private GameObject parent_throw;
        [SerializeField] private GameObject ball;
       

        private bool throwing;

        private float lastMouseY, lastMouseX;
        private float speed;
        private float timer;
        public float throwSpeed;
        private Rigidbody rb;
        private Vector3 newPosition;       
        private IView viewer;
        private AudioSource source;
        private IPresenter _presenter;
        private bool isTouchable;
        private GameObject newDinosour;
        private float leftTime = 3f;
        public AudioClip[] clips;

        void Start()
        {
            source = GetComponent<AudioSource>();
            rb = GetComponent<Rigidbody>();
            Reset();
        }

        void Update()
        {
            if (isTouchable==true)
            {
                if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        // Screen y grows upward, so only a swipe that ends above where it began
                        // throws, and only while no ball is flying and the presenter reports a hunt.
                        if (lastMouseY < Input.GetTouch(0).position.y  && !throwing && _presenter.OnHunt()==true)
                        {
                           ThrowBall(Input.GetTouch(0).position);
                        }
                    }
                }
                // Checked after the Ended test, so a throw always measures from the start recorded
                // on an earlier frame.
                if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        lastMouseX = Input.GetTouch(0).position.x;
                        lastMouseY = Input.GetTouch(0).position.y;
                    }
                }
            }
        }

        private void Reset()
        {
         
            // Cancels a pending Reset, so a reset caused by a hit does not repeat 1.5 seconds
            // after the throw.
            CancelInvoke();
            // Places the ball at the horizontal centre, 13% up the screen, at five times the
            // near-clip distance in front of the camera.
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.13f, Camera.main.nearClipPlane * 5));
            newPosition = transform.position;
            throwing = false;
            rb.useGravity = false;
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;

           transform.SetParent(Camera.main.transform);

        }


        private void ThrowBall(Vector2 mousePos)
        {
           
            rb.useGravity = true;
            throwing = true;

            // The swipe is measured as a percentage of screen height. For example, 540 pixels on a
            // 1080-pixel screen gives 50, so speed is throwSpeed times 50.
            float forwardT = (mousePos.y - lastMouseY) / Screen.height * 100;

            speed = throwSpeed * forwardT;

            float h = (mousePos.x - lastMouseX) / Screen.width * 100;


            // The forward part of the direction is fixed in camera space. A sideways swipe of 16%
            // gives x = 2, so the force is (100, 0, 600) before the camera turns it.
            Vector3 dir = new Vector3(h / 8, 0, 12);
            dir = Camera.main.transform.TransformDirection(dir);

            rb.AddForce(dir * 50 + Vector3.up * speed);
            ball.transform.parent  = parent_throw.transform;
            Invoke("Reset", 1.5f);

            
        }

        void OnCollisionEnter(Collision collision)
        {
             if (collision.transform.tag =="Enemy")
            {
                newDinosour = GameObject.FindGameObjectWithTag("Enemy");
                
                if (!source.isPlaying) {
                    source.clip = clips[0];
                    source.Play(); }
                _presenter.CreatureCatched();

                // Scheduled through Invoke instead of called directly.
                Invoke("Reset", 0f);
            }
        }

        public void Init(IPresenter  _presenter)
        {
            this._presenter = _presenter;
        }

        /// <summary>
        /// Gates all touch handling in Update.
        /// </summary>
        public void AllowTouch(bool isTouchable)
        {
            this.isTouchable = isTouchable;
        }

    }

}
