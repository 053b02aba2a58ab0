/*
 * Forces a full garbage collection every 300 frames, logging it when AppParams enables that log.
 */
using UnityEngine;

public class YRGCCaller : MonoBehaviour {

    private bool log = false;
    void Start ()
    {
        log = AppParams.Instance.logGarbageCollector;
	}
	
	// Update is called once per frame
	void Update () {

        // Garbage collection
	    if (Time.frameCount % 300 == 0)
	    {
            if (log)
            {
                Debug.Log("GC Collect");
            }
            System.GC.Collect();
	    }
    }

    public void HugeCollect()
    {
        if (log)
        {
            Debug.Log("GC Huge Collect");
        }
        // Allocates 1024 arrays of 1024 bytes, about 1 MiB, then drops them; no collection is
        // requested here.
        var bigArray = new object[1024];

        // Fill with sample data
        for (int i = 0; i < 1024; ++i)
        {
            bigArray[i] = new byte[1024];
        }

        bigArray = null;
    }
}
