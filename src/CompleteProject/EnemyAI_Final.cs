/*
 * Drives one traffic car forward, steering it away from cars and obstacles that raycasts detect.
 * Each frame it finds the Player-tagged object and removes itself once it is 25 units behind the
 * player or below y = -1, lowering EnemyManager.carCount. Otherwise it moves along its own facing
 * at a speed chosen once in Start. Four forward-angled rays turn it away from hits. While no
 * forward hit is flagged, it eases back to facing +Z.
 */
using UnityEngine;


namespace CompleteProject
{
    public class EnemyAI_Final : MonoBehaviour
    {
        /// <summary>
        /// Filled in Start by looking up the object named EnemyManager. Its carCount is decremented
        /// whenever this car removes itself.
        /// </summary>
        public EnemyManager enemyManager;


        /// <summary>
        /// Ray length in units, set to 20 in Start; the two outer rays use twice this.
        /// </summary>
        int range;

        /// <summary>
        /// Forward speed in units per second, picked once per car between 20 and 60, so cars in the
        /// same traffic move at different rates.
        /// </summary>
        float speed;
        /// <summary>
        /// Set true by any forward ray hitting a Car or Obstacle; while true, the realignment
        /// toward +Z is skipped. Only a side ray hitting an Obstacle sets it false again.
        /// </summary>
        bool isThereAnyThing = false;

       public GameObject player;
        float rotationSpeed;
     
        
        RaycastHit hit;

       bool leftTurn=false;
       bool rightTurn = false;
      bool carStraight;
        void Start()
        {
            // If no object named EnemyManager exists, Find returns null and the GetComponent call
            // throws.
            enemyManager=GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
            range = 20;
            speed = Random.Range(20f, 60f); 
            rotationSpeed = 50;

         
        }

        void Update()
        {
            // The player is looked up every frame; without one the car neither moves nor steers.
            player = GameObject.FindGameObjectWithTag("Player");
            if (player==null)
            {
                return;
            }
            // Example: player at z = 100, car at z = 74 gives 74 + 25 = 99 < 100, so the car
            // despawns. Destroy takes effect at the end of the frame, so the counter update still
            // runs, and the return skips all movement.
            if (transform.position.z + 25 < player.transform.position.z)
            {
                Destroy(this.transform.gameObject);
                enemyManager.carCount--;
                return;
            }
            if (transform.position.y< -1)
            {
                Destroy(this.transform.gameObject);
                enemyManager.carCount--;
                return;
            }

            // Slerp with t = deltaTime covers a small share of the remaining angle each frame,
            // about one sixtieth at 60 fps, giving a gradual return to +Z.
            if (!isThereAnyThing)
            {
                Vector3 direction = new Vector3(0, 0, 1);
                Quaternion rotation = Quaternion.LookRotation(direction);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime);
                isThereAnyThing = false;

            }
            // Translate works in local space, so any turn from the rays below changes the car's
            // actual path.
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
            
            Transform trans = transform;
            // All three names refer to the same transform; the rays differ only in origin offset
            // and direction.
            Transform TransLeft = transform;
            Transform TransRight = transform;
                 
            // The near-left ray leans about 1.4 degrees left of forward (0.5 sideways against 20
            // ahead). A hit there turns the car right at roughly 10 degrees per second.
            if (Physics.Raycast(TransLeft.position, transform.right * -0.5f + transform.forward * 20, out hit, range))
            {
                if (hit.collider.gameObject.tag == "Obstacle" || hit.collider.gameObject.tag == "Car")
                {
                    isThereAnyThing = true;
                    Debug.Log("Left Ray Cast " );
                   
                    transform.Rotate(Vector3.up , 10 * Time.smoothDeltaTime ) ;

                }

            }
            if (Physics.Raycast(TransRight.position, transform.right * 0.5f + transform.forward * 20, out hit, range))
            {
                if (hit.collider.gameObject.tag == "Obstacle" || hit.collider.gameObject.tag == "Car")
                {
                    transform.Rotate(Vector3.up, -10 * Time.smoothDeltaTime);
                    isThereAnyThing = true;
                    Debug.Log("Right Raycast");
                }
            }
            //Most Left Right Cast
            if (Physics.Raycast(TransLeft.position + transform.right * -0.5f, transform.right * -2 + transform.forward * 24, out hit, range * 2))
            {
                if (hit.collider.gameObject.tag == "Obstacle" || hit.collider.gameObject.tag == "Car")
                {
                    isThereAnyThing = true;
                    Debug.Log("Most Left Ray Cast ");
                    
                    transform.Rotate(Vector3.up, 20 * Time.smoothDeltaTime);

                }
            }
            if (Physics.Raycast(TransRight.position + transform.right * 0.5f, transform.right * 2 + transform.forward * 24, out hit, range * 2))
            {
                if (hit.collider.gameObject.tag == "Obstacle" || hit.collider.gameObject.tag == "Car")
                {
                    isThereAnyThing = true;
                    Debug.Log("Most Left Ray Cast ");

                    transform.Rotate(Vector3.up, -20 * Time.smoothDeltaTime);

                }
            }
            // The side rays start 2.2 units behind the car's center. The right ray is cast first,
            // and the left only if it misses, so hit describes whichever one struck. An Obstacle
            // alongside clears the steering flag, letting the car realign toward +Z.
            if (Physics.Raycast(transform.position-transform.forward*2.2f, transform.right*4, out hit, range) || Physics.Raycast(transform.position - transform.forward * 2.2f, -transform.right *4, out hit, range))
            {
                if (hit.collider.gameObject.tag == "Obstacle")
                {
                    isThereAnyThing = false;
                    carStraight = true;
                 }
                else
                {
                    carStraight = false;
                }

            }

            // DrawRay draws the given vector itself, so these editor lines show each ray's
            // direction but not its cast distance.
            Debug.DrawRay(transform.position, transform.right * -0.5f + transform.forward * 20, Color.red);
            Debug.DrawRay(transform.position+transform.right*-0.5f, transform.right * -2 + transform.forward * 24, Color.yellow);
            Debug.DrawRay(transform.position , transform.right * 0.5f + transform.forward * 20, Color.red);
            Debug.DrawRay(transform.position+transform.right*0.5f, transform.right * 2 + transform.forward * 24, Color.yellow);
            Debug.DrawRay(transform.position - transform.forward*2.2f, transform.right * 2, Color.blue);
            Debug.DrawRay(transform.position - transform.forward * 2.2f, -transform.right * 2, Color.blue);



        }


        /// <summary>
        /// On contact, the other Car is destroyed and this one stays.
        /// </summary>
        void OnCollisionEnter( Collision col)
        {
            if (col.gameObject.tag == "Car")
            {
                Destroy(col.gameObject);
            }


         }




    }
}
