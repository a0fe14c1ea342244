using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class Recorder : MonoBehaviour {
    #region Recording
    [System.Serializable] public class Recording
    {
        /// <summary>
        /// Copied from Recorder.period when recording starts, and used as the wait between entries
        /// on playback.
        /// </summary>
        public float period; // seconds
        public List<Hashtable> entries = new List<Hashtable>();
    }
    #endregion
	#region Properties
    // Only need a single serializer, so just make it static
    static BinaryFormatter serializer = new BinaryFormatter();
	
	// File to record to. Set in save dialog
	public string filename;
	
	// Time between each sample
	public float period = Time.fixedDeltaTime;
	
	// Simple way to start and stop recording through Inspector
	public bool record;
	
    // GameObjectSerializers to take data from
    public GameObjectSerializer[] sources;

    // Tracking variable for recording state
    Recording recording;
    #endregion

	#region Private
    void AddEntry() {
        Hashtable entry = new Hashtable();
        // Collect data from every source with data
        foreach(GameObjectSerializer s in sources) {
			if (s.HasData())
			{	
	            // Only sources that changed since their last sample are written to this entry.
	            entry.Add(s.GetDataName(), s.GetData());
			}
        }
        recording.entries.Add(entry);
    }
	#endregion
	
	#region Public API
	public void StartRecording() {
		// A non-null recording marks an active session, so the repeated calls from Update do
		// nothing.
		if (recording == null) {
	        record      = true;
	        recording   = new Recording{ period=this.period };
	        // The first entry holds every source's full state, so playback begins from a complete
	        // snapshot.
	        Hashtable entry = new Hashtable();
	        // Collect data from every source
	        foreach(GameObjectSerializer s in sources)
	            entry.Add(s.GetDataName(), s.GetFullState());
	        recording.entries.Add(entry);
	        // The first periodic sample comes one period after the full snapshot.
	        InvokeRepeating("AddEntry", this.period, this.period);
		}
    }
	
	public void StopRecording() {
		if (recording != null) {
	        CancelInvoke("AddEntry");
	        // Save out to file
	        try {
	            using (FileStream fs = File.Create(filename))
	                serializer.Serialize(fs, recording);
	        } catch (Exception ex) {
	          // A failed save is logged, and the recording is still discarded below.
	          Debug.LogException(ex, this);
	        } 
	        record    = false;
	        recording = null;	
		}
	}
	#endregion
	
	#region Events
	void Update() {
		if (record) {
			StartRecording();
		} else {
			StopRecording();
		}
	}

    /// <summary>
    /// Saves any recording that is still in progress when this component goes away.
    /// </summary>
    void OnDestroy() {
        // Just in case!
        StopRecording();
    }
	#endregion
}
