/*
 * Counts frames and, once more than half a second of real time has passed, stores their average
 * rate in fps and restarts the count.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Fps : MonoBehaviour {
    float updateInterval;
    double lastInterval;
    int frames;
    public float fps;
    public Fps() => updateInterval = 0.5f;
    public virtual void Start()
    {
        Application.targetFrameRate = 300;
    }
    
    public virtual void Update()
    {
        frames++;
        var timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // For example, 31 frames over 0.52 seconds gives about 59.6.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
    }
    
    public virtual void Main() {
    }
}
