/*
 * Moves the movePoint transform to pick up a phone and hold it at talkPoint, and reacts to named
 * trigger objects on the character's path. PickPhone tweens movePoint to pickPoint, reparents the
 * phone, tweens on to talkPoint and then sets followNow. From then on, Update keeps movePoint on
 * talkPoint every frame. Triggers named Point and Final raise the Rigidbody drag to 200 to hold
 * the character in place.
 */
using DG.Tweening;
using UnityEngine;

namespace RootMotion.Demos
{
    public class ControllingCaharacter : MonoBehaviour
    {


        [Header("For picking phone")]
        public Transform movePoint; 
        public Transform pickPoint; 
        public Transform talkPoint;
        public GameObject phone;
        public GameObject phoneParent;

        [Header("For picking character")]
        public GameObject reachPoint;
        public PickUpSphere pickSphere;
        bool followNow;
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            if (followNow)
            {
                // followNow is only ever set to true, so once set, movePoint tracks talkPoint for
                // as long as this component runs.
                movePoint.transform.position = talkPoint.transform.position;
                movePoint.transform.rotation = talkPoint.transform.rotation;
            }
        }

        public void PickPhone()
        {
            movePoint.transform.DORotate(pickPoint.transform.eulerAngles, 0.5f);
            movePoint.transform.DOMove(pickPoint.transform.position, 0.5f).OnComplete(() =>
            {
                // The phone joins phoneParent at the moment movePoint reaches pickPoint, so
                // afterwards it moves with that parent.
                phone.transform.parent = phoneParent.transform;
                movePoint.transform.DORotate(talkPoint.transform.eulerAngles, 0.8f);
                movePoint.transform.DOMove(talkPoint.transform.position, 0.8f).OnComplete(() =>
                {
                    followNow = true;
                });
            });
        }
        private void OnTriggerEnter(Collider other)
        {
            if(other.gameObject.name == "Point")
            {
                pickSphere.PickObject();
                Destroy(other.gameObject);
                reachPoint.SetActive(true);
                // The Point object is destroyed, so each one fires only once; GoAgain restores a
                // drag of 0.05 after 1.5 s. Nothing restores the drag after Final.
                gameObject.GetComponent<Rigidbody>().drag = 200;
                Invoke("GoAgain", 1.5f);
              
            }
            else if(other.gameObject.name == "Final")
            {
                Destroy(other.gameObject);
                gameObject.GetComponent<Rigidbody>().drag = 200;
                FindObjectOfType<global::ProgressBar>().Progress(100);
            }
        }
        void GoAgain()
        {
            gameObject.GetComponent<Rigidbody>().drag = 0.05f;
        }
       

       
    }
}
