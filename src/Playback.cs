using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class Playback : MonoBehaviour {	
	#region Properties
	
    // Only need a single serializer, so just make it static
    static BinaryFormatter serializer = new BinaryFormatter { Binder = new RecordingBinder() };
	
	// File to play back. Set in open dialog
	public string filename;
	
	// Simple way to start and stop playback through Inspector
	public bool playback;
	
    // Tracking variable for recording state
    bool	isPlayback = false;
	
	// GameObjects to output data for
	public GameObjectPuppet[] puppets;
	#endregion
	
	// Only lets the types of a recording through when reading a file
	sealed class RecordingBinder : SerializationBinder {
		/// <summary>
		/// Deserialization resolves only these exact type names; any other type in the file throws
		/// before the recording is used.
		/// </summary>
		static readonly Type[] allowed = { typeof(Recorder.Recording), typeof(List<Hashtable>), typeof(Hashtable), typeof(Hashtable[]), typeof(float[]), typeof(object[]) };
		
		public override Type BindToType(string assemblyName, string typeName) {
			foreach (Type t in allowed)
				if (t.FullName == typeName)
					return t;
			throw new SerializationException("Unexpected type in recording: " + typeName);
		}
	}
	
	/// <summary>
	/// StartCoroutine runs this body up to its first yield at once, so when StartRecording returns
	/// isPlayback is still true only if playback goes on.
	/// </summary>
	IEnumerator PlayRecording()
	{
	#region Initialize Playback
	    // We're now officially playing back
	    playback = true;
	    isPlayback = true;
		#endregion
	    try
	    {	
	        // Open file
		    Recorder.Recording data = null;
		    // The whole file is read before any entry is applied, so a read or type error applies
		    // nothing.
		    using( FileStream fs = File.OpenRead(filename) ) 
			    data = (Recorder.Recording) serializer.Deserialize(fs);
			
	        // For each entry
	        foreach(Hashtable entry in data.entries) {
	            foreach(GameObjectPuppet puppet in this.puppets)
	            {
	                // Send data
	                object entryObj = entry[puppet.GetDataName()];
	                // Later entries hold only objects that changed, so puppets missing from an
	                // entry are skipped.
	                if (entryObj != null)
	                    puppet.PutData((Hashtable)entryObj);
	            }
	            // Wait until time for next entry
	            yield return new WaitForSeconds(data.period);
	        }
		} finally {
	        // Runs when the entries run out or reading throws, so Update does not start playback
	        // again.
	        isPlayback = false;
	        playback = false;
	    }
	}
	
	#region Public API
	public void StartRecording() {
		if (!isPlayback) {
			// Started by name so that StopRecording can stop it by the same name.
			StartCoroutine("PlayRecording");
			playback = isPlayback;
		}
	}
	
	public void StopRecording() {
		if (isPlayback) {
			StopCoroutine("PlayRecording");
			// A stopped coroutine does not run its finally block.
			isPlayback = false;
			playback = false;	
		}
	}
	#endregion	
	#region Events
	/// <summary>
	/// The public flag drives the state: setting playback true starts playback, and false stops it.
	/// </summary>
	void Update() {
		if (playback) {
			StartRecording();
		} else {
			StopRecording();
		}
	}
	#endregion
}
