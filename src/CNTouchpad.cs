using System;
using UnityEngine;

// ---------------------------------------------
// Name:	CNTouchpad
// Purpose:	The params of the touchpad
// ---------------------------------------------

public class CNTouchpad : CNAbstractController
{
    #region Public variables
    [HideInInspector][SerializeField] private bool _isAlwaysNormalized = true; //this touchpal is always normalized
    #endregion

    #region Public properties
    public bool IsAlwaysNormalized
    {
        get { return _isAlwaysNormalized; }
        set { _isAlwaysNormalized = value; }
    }

    public Vector3 PreviousPosition { get; set; }
    #endregion

	#region Protected & Private methods
    /// <summary>
    /// PreviousPosition is refreshed only while a touch is captured and no tweak happened.
    /// TweakControl uses it as the reference point.
    /// </summary>
    protected virtual void Update()
    {
        if(this.TweakIfNeeded()) //if there is a tweak
		    return;
        
        Touch t;
        if(!IsTouchCaptured(out t)) //is not captured
            return;
	    
	    PreviousPosition = this.ParentCamera.ScreenToWorldPoint(new Vector3(t.position.x,t.position.y,0f));
    }
    
	protected override void TweakControl(Vector2 touchPosition) 
    {
        //get the current position
		Vector3 currentPosition = this.ParentCamera.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y,0f));
		// This is the world-space movement since the last recorded position, measured per frame
		// rather than per second.
		Vector3 value = currentPosition - PreviousPosition;
        
        // Normalized values keep only the direction. A zero movement stays zero.
        if(this.IsAlwaysNormalized)
           value.Normalize(); //normalize the parameters
        
        //set the parameters
        CurrentAxisValues = value;
        this.OnControllerMoved(value);
        // This is stored after reporting, so the next delta is measured from this frame's point.
        this.PreviousPosition = currentPosition;
	}
	#endregion
}
