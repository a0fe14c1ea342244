/*
 * Conveyor belt that, once the emulator is running, carries the bodies listed in objToMove.
 * OnTriggerEnter adds other bodies as soon as they enter. It adds the robot only when a second
 * wheel collider is on the belt. OnTriggerExit removes bodies as their colliders leave. Each frame
 * while on, Update scrolls the belt texture. For each listed body it freezes rotation, sets the
 * velocity along the belt's -right axis, turns the body to face that way and pulls it toward the
 * belt's centre line.
 */
using System.Collections.Generic;
using UnityEngine;

public class Strawberrybelt : RobotCollisionBehaviour
{

    public float scrollSpeed = 0.5f;

    public int elementIndex = 1;

    public int count;

    /// <summary>
    /// Set the first frame the emulator reports running; nothing here turns the belt off again.
    /// </summary>
    private bool turnOn;
    
    public List<Rigidbody> objToMove = new List<Rigidbody>();
    
    private float speed = 0.5f;

    private void Awake()
    {
        count = 0;
        this.turnOn = false;
    }

    private void OnTriggerEnter(Collider c)
    {
        if (this.CollisionEnterIsRobot(c))
        {
            if (c.transform.name.Contains("wheel") || c.transform.name.Contains("Wheel"))
            {
                // count tracks robot colliders with "wheel" or "Wheel" in the name that are inside
                // the trigger. The robot is added only when the count reaches exactly 2.
                this.count++;

                if (!this.objToMove.Contains(c.transform.root.rigidbody) && this.count == 2)
                {
                    this.objToMove.Add(c.transform.root.rigidbody);
                }
            }
        }
        // Any other collider adds its root body, if the root has one.
        else if (c.transform.root.rigidbody != null && !this.objToMove.Contains(c.transform.root.rigidbody))
        {
            this.objToMove.Add(c.transform.root.rigidbody);
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (this.CollisionExitIsRobot(c))
        {
            if (c.transform.name.Contains("wheel") || c.transform.name.Contains("Wheel"))
            {
                this.count--;
            }

            // The robot is removed only when the base class reports its last collider leaving, and
            // only then is the rotation freeze set in Update lifted.
            if (this.objToMove.Contains(c.transform.root.rigidbody) && this.CollisionExitIsEndRobot(c))
            {
                this.objToMove.Remove(c.transform.root.rigidbody);
                c.transform.root.rigidbody.constraints = RigidbodyConstraints.None;
            }
        }
        else if (this.objToMove.Contains(c.transform.root.rigidbody))
        {
            this.objToMove.Remove(c.transform.root.rigidbody);
        }
    }
    
    private void Update()
    {
        if (this.turnOn)
        {
            // The offset grows with time, so texture element elementIndex scrolls along v at
            // scrollSpeed per second.
            float offset = Time.time * this.scrollSpeed;
            this.renderer.materials[this.elementIndex].mainTextureOffset = new Vector2(0f, offset);

            foreach (var obj in objToMove)
            {
                obj.constraints = RigidbodyConstraints.FreezeRotation;
                obj.transform.eulerAngles = new Vector3(0f, obj.transform.eulerAngles.y, 0f);
                // Velocity is overwritten every frame, so the body moves along -right at speed
                // whatever its own drive does.
                obj.velocity = this.speed * -this.transform.right;

                Vector3 targetRot = -this.transform.right;
                float str = 4f * Time.deltaTime;

                // Turns the body's forward toward -right by at most 4 radians per second; at
                // deltaTime 0.02 that is 0.08 rad per frame.
                Vector3 fwd = Vector3.RotateTowards(obj.transform.forward, targetRot, str, 0f);
                obj.transform.rotation = Quaternion.LookRotation(fwd);

                Vector3 relativeRobotPos = obj.transform.position - this.transform.position;
                // Projecting the offset onto the belt's right axis gives the nearest point on the
                // line through the belt's centre, set to the belt's height. Lerp then moves the
                // body a fraction str of the way to that point each frame.
                float magnitude = Vector3.Dot(relativeRobotPos, this.transform.right);
                Vector3 target = this.transform.position + magnitude*this.transform.right;

                target.y = this.transform.position.y;
                obj.transform.position = Vector3.Lerp(obj.transform.position, target, str);
            }
        }
        else if (BinderData.EmulatorState == TEmulatorState.esRunning)
        {
            this.turnOn = true;
        }
    }
}
