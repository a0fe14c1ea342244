using UnityEngine;
using System.Collections.Generic;

public class MovingBeltWithSingleObj : MonoBehaviour
{
    #region Members
    public float scrollSpeed = 0.5f;
    public int elementIndex = 1;
    public Transform objToMove;
    public List<MovingBeltWithSingleObj> otherBeltAssets = new List<MovingBeltWithSingleObj>();
    #endregion

    #region Private members
    private Vector3 targetPosition;
    public bool commandingAsset;
    private bool targetReached;
    private bool stopped;
    #endregion


    #region Awake

    // Called when the game loads.
    void Awake()
    {
        // Set up parameters.
        targetReached = false;
        stopped = false;

        // Only the commanding belt moves the object. The other belts only scroll their texture.
        if (commandingAsset)
        {
            objToMove.rigidbody.freezeRotation = true;
            // Define target position parameters.
            targetPosition = new Vector3(0, objToMove.position.y, objToMove.position.z);
        }
    }
    #endregion

    #region Update
    // Called once per frame.
    void Update()
    {
        if (!commandingAsset)
        {
            float offset = Time.time * scrollSpeed;
            renderer.materials[elementIndex].mainTextureOffset = new Vector2(0, -offset);
        }
        if (commandingAsset && !targetReached)
        {
            // Execute the material changes.
            float offset = Time.time * scrollSpeed;
            renderer.materials[elementIndex].mainTextureOffset = new Vector2(0, -offset);

            // Execute the movement of the box.
            objToMove.position = Vector3.MoveTowards(objToMove.position, targetPosition, scrollSpeed * Time.deltaTime);

            // Check to see if the target position has been reached.
            if (Mathf.Abs(Vector3.Distance(objToMove.position, targetPosition)) <= 0.001f)
            {
                // Stop any motion of the block and reset its target position to its current position.
                targetReached = true;
                // Snaps the object exactly onto the target, since stopping within 0.001 leaves a
                // small gap.
                objToMove.position = targetPosition;
            }
        }
        else if (commandingAsset && !stopped)
        {
            // Stop all the belt motion.
            foreach (MovingBeltWithSingleObj mb in otherBeltAssets)
            {
                // Zero speed also stops the texture scrolling on the other belts.
                mb.scrollSpeed = 0;
            }
            scrollSpeed = 0;
            objToMove.rigidbody.freezeRotation = false;
            stopped = true;
        }
    }
    #endregion
}
