/*
 * Component that runs in edit mode and play mode and advances its TimePadAsset every frame.
 */
using UnityEngine;
/// <summary>
/// Render Sprite Animation Controller
/// </summary>
[ExecuteInEditMode]
public class TimePadController : MonoBehaviour {

    public  TimePadAsset TimePad;
    public bool AutoPlay = true;

    
    bool mPlaying = true;
   
   

	// Use this for initialization
	void Start () {
	
	}
    void Update()
    {
        if (TimePad != null)
        {
            // Steps by the fixed timestep rather than the frame's delta, so each Update advances
            // the clock by the same amount whatever the frame rate.
            TimePad.UpdateTimeLine(Time.fixedDeltaTime);
        }
    }

    public void Play()
    {
        mPlaying = true;
    }
    public void Stop()
    {
        mPlaying = false;
    }
    public void Pause()
    {

    }
}
