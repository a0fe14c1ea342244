/*
 * Paired interfaces: one reports whether it has data and returns a named object, and the other
 * takes in such an object.
 */
using UnityEngine;
using System.Xml.Serialization;

public interface ComponentSerializer
{
	bool HasData ();
	string GetDataName ();
	object GetData();
}

public interface ComponentPuppet 
{
	string GetDataName ();
	void PutData (object data);
}
