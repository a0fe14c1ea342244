/*
 * Interface for an object that can hold Unity rigidbodies; Hold returns a bool and Held lists the
 * held bodies.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IHoldObject
{
	bool Hold (Rigidbody held);
	IEnumerable<Rigidbody> Held {get;}
}
