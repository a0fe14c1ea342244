using UnityEngine;

public class MovingBox : RobotCollisionBehaviour
{
    #region Private members
    private bool once;
    private bool hit;
    private Vector3 targetPosition;
    #endregion
    #region Editor Members
    public Vector3 axisDirection;
    public float Distance;
    public float speed;
    #endregion

    //moves the gameobject to distance and direction you input in editor. Once the robot hits the gameObject, the gameobject stays at the //final location
    void Awake()
    {
        // The target is set once from the start position, e.g. axis (1,0,0) with Distance 2 from x
        // = 3 gives x = 5.
        targetPosition = axisDirection * Distance + transform.position;
        // Awake's deltaTime is used as a fixed lerp factor from then on.
        speed = speed * Time.deltaTime;
        once = false;
        hit = false;
        

    }
    void Update()
    {
        if (BinderData.EmulatorState == TEmulatorState.esRunning)
        {
            // Movement starts the first time the emulator plays and is not stopped by a later
            // pause.
            once = true;
        }
        if (once == true && hit == false)
        {
            // Eases toward the target, covering a fixed fraction of the remaining distance each
            // frame.
            transform.position = Vector3.Lerp(transform.position,targetPosition, speed);
        }
        Debug.Log(hit);
    }
    void OnCollisionEnter(Collision c)
    {
        if (CollisionEnterIsRobot(c.collider))
        {
            hit = true;
        }

    }
}
