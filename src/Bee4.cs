/*
 * Moves the bee toward the object tagged Squirrel and ends the level as a loss when it touches it.
 * Update first locates the squirrel, retrying each frame until one exists, then either steers by
 * raycast in FindNextMovePos or, after a NutsCloser trigger, moves straight at a fixed point in
 * FixedMove. The triggers chain from NutsCloser to the SetFallPostion object, then to the
 * squirrel's position at that moment. The onGameOver event sets a flag that halts all movement.
 */
using UnityEngine;

public class Bee4 : MonoBehaviour
{
    public GameObject target;
    public float MinDistanceTravel = 3;
    public float Speed = 2;
    public float RotationSpeed = 20f;
    Vector2 nextMovePos;
    bool isStopRayCastMove;
    Vector2 tergetPos;
    Destroy2D d2;
    Transform rayPoint;
    /// <summary>
    /// True while the bee is turning near an obstacle; starts true so the first blocked frame goes
    /// straight to rotating.
    /// </summary>
    bool isRotationProcess = true;
    bool ClockWiseRotation;
    /// <summary>
    /// Position where the last re-aim near an obstacle happened.
    /// </summary>
    Vector3 posStartDis=Vector3.zero;

    Transform Scrolle;
    Transform Chield;
    bool isGameOver;
    void Start()
    {
       

        if (GameObject.FindGameObjectWithTag("Squirrel"))
        {
            Scrolle = GameObject.FindGameObjectWithTag("Squirrel").transform;
            if(Scrolle)
             {
                 // The look rotation is built from the vector between bee and squirrel with
                 // -forward as up, then only its z and w parts are kept, so the bee is turned
                 // about the z axis only.
                 Quaternion LookRotation = Quaternion.LookRotation(transform.position - Scrolle.transform.position, -Vector3.forward);
                 LookRotation.x = 0;
                 LookRotation.y = 0;
                 transform.rotation = LookRotation;
                 
                 // The ray for obstacle checks is cast from this child.
                 rayPoint = transform.FindChild("RayPoint");
             }
            
            
        } 


        // The turning direction is chosen once per bee and used for every obstacle.
        int RndmN = Random.Range(0, 2);
        if (RndmN == 1)
        {
            ClockWiseRotation = true;
        }
        else
        {
            ClockWiseRotation = false;
        }

        EventDelegateManager.onGameOver += new EventDelegateManager.delegateGameOver(GameOver);
    }
    void OnDestroy()
    {
        EventDelegateManager.onGameOver -= GameOver;
    }
    void GameOver()
    {
        isGameOver = true;
    }

    void Update()
    {

        if (!Scrolle && GameObject.FindGameObjectWithTag("Squirrel"))
        {
            Scrolle = GameObject.FindGameObjectWithTag("Squirrel").transform;
            if(Scrolle)
            {
                
                Quaternion LookRotation = Quaternion.LookRotation(transform.position - Scrolle.transform.position, -Vector3.forward);
                LookRotation.x = 0;
                LookRotation.y = 0;
                transform.rotation = LookRotation;
                
                rayPoint = transform.FindChild("RayPoint");
                
            }
           
            
        }

        if (!Scrolle) { return; }
        if (isGameOver) { return; }
        if (!isStopRayCastMove)
        {
            FindNextMovePos();
        }
        else
        { 
            FixedMove();
        }
       
    }
    void FixedMove()
    {
        transform.position = Vector3.MoveTowards(transform.position, tergetPos, Speed * Time.deltaTime);
    }
    void FindNextMovePos()
    {
        // The bee's heading is its local x axis, the same axis Translate moves it along, and the
        // ray looks 100 units ahead.
        RaycastHit2D Rt = Physics2D.Raycast(rayPoint.position, transform.right, 100);
        string HitTag = string.Empty;
        if (Rt.transform)
        {
            HitTag = Rt.transform.tag;
        }
        // These tags count as open path, so the bee keeps advancing toward them.
        if (HitTag == "GoldenNuts" || HitTag == "NutsCloser" || HitTag == "SetFallPostion")
        {
            transform.Translate(new Vector3(1, 0, 0) * Speed * Time.deltaTime);
            isRotationProcess = false;
            return;

        }

        Debug.DrawLine(rayPoint.position, Rt.point, Color.green);
        // A ray that hits nothing leaves the point at the origin, so it counts as no obstacle.
        float distTotravel = Rt.transform ? Vector2.Distance(transform.position, Rt.point) : Mathf.Infinity;

        // Obstacle farther than MinDistanceTravel: advance and leave turning mode.
        if (distTotravel > MinDistanceTravel)
        {
            transform.Translate(new Vector3(1, 0, 0) * Speed * Time.deltaTime);
            isRotationProcess = false;
        }
        else if (!isRotationProcess)
        {
            // On entering turning mode, the bee re-aims at the squirrel only if it has moved more
            // than 0.7 units since the last re-aim; later blocked frames rotate until the ray is
            // clear again.
            float Dis = Vector3.Distance(transform.position, posStartDis);
            if (Dis > 0.7f)
            {
                Quaternion LookRotation = Quaternion.LookRotation(transform.position - Scrolle.transform.position, -Vector3.forward);
                LookRotation.x = 0;
                LookRotation.y = 0;
                transform.rotation = LookRotation;
            }
            isRotationProcess = true;
            posStartDis = transform.position;
        }
        else if (ClockWiseRotation)
        {
            transform.Rotate(new Vector3(0, 0, -1) * RotationSpeed * Time.deltaTime);
        }
        else
        {
            transform.Rotate(new Vector3(0, 0, 1) * RotationSpeed * Time.deltaTime);
        }
       
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // From here on the raycast steering is off and the bee heads straight for the
        // SetFallPostion object.
        if (other.tag == "NutsCloser")
        {
            isStopRayCastMove = true;
            target = GameObject.FindGameObjectWithTag("SetFallPostion");
            tergetPos = target.transform.position;

        }

        if (other.tag == "SetFallPostion")
        {
            // Snaps onto the fall position, then aims at where the squirrel is at this moment;
            // that target is not updated afterwards.
            this.transform.position = other.transform.position;
            target = GameObject.FindGameObjectWithTag("Squirrel");

            tergetPos = target.transform.position;
        }
        
        if (other.tag == "Squirrel")
        {
            // Touching the squirrel ends the level as lost and removes the bee.
            LevelSettings.instance.LevelLoss();
            Destroy(this.gameObject);
        }
    }
}
