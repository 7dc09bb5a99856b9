using UnityEngine;

// ---------------------------------------------
// Name:	CNThrowableTouchpad
// Purpose:	The params of the throwable touchpad
// ---------------------------------------------

public class CNThrowableTouchpad : CNTouchpad
{
#region Public variables
    [SerializeField][HideInInspector] float _speedDecay = 0.9f;
    
    #endregion

    #region Public properties
    public float SpeedDecay
    {
        get{ return _speedDecay; }
        set{ this._speedDecay = value; }
    }
    #endregion

	#region Protected & Private methods
    /// <summary>
    /// Axis values are not cleared when the finger lifts, so Update keeps coasting on the last
    /// movement.
    /// </summary>
    protected override void ResetControlState() 
    {
        //when the finger is lifted
		this.IsCurrentlyTweaking = false;
		OnFingerLifted();
	}
	
	// Update is called once per frame
    protected override void Update () 
    {
        base.Update();
	
        // sqrMagnitude 0.001 is a length of about 0.032. Below that, the pad snaps to rest.
        if(this.CurrentAxisValues.sqrMagnitude <= 0.001f) //if there is no value
        {
        	this.CurrentAxisValues = Vector2.zero; //set the values as zero
        	return;
        }
        
        // With the default 0.9, a length of 1 drops under the threshold after about 33 frames.
        this.CurrentAxisValues *= this.SpeedDecay;
		OnControllerMoved(this.CurrentAxisValues);
        
	}
	#endregion
}
