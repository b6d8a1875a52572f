/*
 * Turns touch input, or keyboard and mouse when touch controls are off, into movement, rotation
 * and attack calls on the player's CharacterClass. The left half of the screen is a floating
 * movement stick, the right pad rectangle is a rotate-and-fire stick, and a touch that starts
 * anywhere else rotates by horizontal drag. Each control remembers the finger id that claimed it,
 * so later Moved, Stationary and Ended phases act only on that finger. The Toggle flags gate most
 * of what each control sends to the player, but the control still tracks its finger. While the
 * game is stopped, all three controls are released every frame.
 */
using UnityEngine;
using System;
using Boo;

[Serializable]
public class PlayerInputControls : MonoBehaviour {
	
	public GUITexture JoyPadLeft;
	public GUITexture JoyPadBGLeft;
	public GUITexture JoyPadRight;
	public GUITexture JoyPadBGRight;
	
	
	/// <summary>
	/// Found by the Player tag in Start and driven by every input path.
	/// </summary>
	private CharacterClass MainPlayer;	
	
	//bounds for the left touch areas
	private int leftTouchZoneWidth;
	private int leftTouchZoneHeight;	
	private bool leftStickDown;
	private Rect leftStickBounds;
	private Vector2 leftStickCenter;
	/// <summary>
	/// Finger that owns the left stick, or -1 when none does.
	/// </summary>
	private int leftStickTouchId = -1;	    
	
	//bounds for right touch areas
	private int rightTouchZoneWidth;
	private int rightTouchZoneHeight;	
	private bool rightStickDown;
	private Rect rightStickBounds;
	private Vector2 rightStickCenter;
	/// <summary>
	/// Finger that owns the right stick, or -1 when none does.
	/// </summary>
	private int rightStickTouchId = -1;
	
	//bounds for race turning
	private float dragRotation;
	private bool dragRotateDown;
	private int dragTouchId = -1;
	/// <summary>
	/// Last x of the drag finger, advanced each frame so rotation comes from per-frame deltas.
	/// </summary>
	private float dragStartPOS;
	private float rightStickStartPOS;
	
	//Toggling Controls
	private bool LeftStickEnabled = true;
	private bool RightStickEnabled = true;
	private bool RotationEnabled = true;
	
	/// <summary>
	/// Scale from pixels of horizontal finger motion to rotation, for both the right stick and drag
	/// turning.
	/// </summary>
	private float dragMultiplier = 0.17f;
	
///////////////////////////////////////////////////////////////////////////////////////////////////
// Toggling Controls
///////////////////////////////////////////////////////////////////////////////////////////////////
	public virtual void ToggleLeftStick(bool @bool){
		LeftStickEnabled = @bool;
	}
	
	public virtual void ToggleRightStick(bool @bool){
		RightStickEnabled = @bool;
	}
	
	public virtual void ToggleRotation(bool @bool){
		RotationEnabled = @bool;
	}
	
///////////////////////////////////////////////////////////////////////////////////////////////////
// NORMAL MONO BEHAVIOURS
///////////////////////////////////////////////////////////////////////////////////////////////////
	
	public virtual void Start () {		
		GameObject MainPlayerRef = GameObject.FindWithTag("Player");
		if(MainPlayerRef != null) MainPlayer = (CharacterClass)MainPlayerRef.GetComponent(typeof(CharacterClass));
			else Debug.LogWarning("WARNING: No Player Found!");
		
		// A GameData.ScreenWidth of 1500 or more uses the larger multiplier.
		if(GameData.ScreenWidth >= 1500){
			dragMultiplier = 0.25f;
		}else{
			dragMultiplier = 0.17f;
		}
		
		Debug.Log("Drag Multiplier: "+dragMultiplier);
		
		leftTouchZoneWidth = (int) JoyPadBGLeft.pixelInset.width;
		leftTouchZoneHeight = (int) JoyPadBGLeft.pixelInset.height;
		// The left stick accepts touches anywhere in the left half of the screen, while the right
		// stick accepts only touches inside its background graphic.
		leftStickBounds = new Rect (0, 0, Screen.width*0.5f, Screen.height);		
		// Both centers start at the middle of their background graphics, and the knobs are placed
		// there at startup.
		leftStickCenter = new Vector2 (JoyPadBGLeft.pixelInset.x + JoyPadBGLeft.pixelInset.width*0.5f, JoyPadBGLeft.pixelInset.y + JoyPadBGLeft.pixelInset.height*0.5F);		
		
		rightTouchZoneWidth = (int) JoyPadBGRight.pixelInset.width;
		rightTouchZoneHeight = (int) JoyPadBGRight.pixelInset.height;
		rightStickBounds = JoyPadBGRight.guiTexture.pixelInset;
		rightStickCenter = new Vector2 (rightStickBounds.x + rightTouchZoneWidth*0.5f, rightStickBounds.y + rightTouchZoneHeight*0.5f);
		
		moveLeft(leftStickCenter.x, leftStickCenter.y);
		moveRight(rightStickCenter.x, rightStickCenter.y);		
		
	}
	
	public virtual void Update () {
		if(!GameData.GetIsGameStopped()){
			if(GameData.GetUseTouchControls()){
				//check touch
				foreach (Touch Touch in Input.touches){
					if(Touch.phase == TouchPhase.Began){
						//left touch down
						if(leftStickDown == false){			
							// The left stick floats: its center moves to where the touch lands, so
							// the movement vector is measured from the first contact point.
							leftStickCenter = new Vector2 (Touch.position.x, Touch.position.y);	//set new stick center position based on touch
							leftStickDown = IsThumbInsideBounds(Touch.position, leftStickBounds);
							if(leftStickDown){
								leftStickTouchId = Touch.fingerId;
								if(LeftStickEnabled){
									showLeft();									
									moveLeft(Touch.position.x, Touch.position.y);
									
									
									// The background graphic is recentered on the touch by
									// subtracting half its size, because pixelInset x and y give a
									// corner, not the middle.
									float movePOSleftX = Touch.position.x - JoyPadBGLeft.guiTexture.pixelInset.width * 0.5f;
									float movePOSLeftY = Touch.position.y - JoyPadBGLeft.guiTexture.pixelInset.height * 0.5f;
									
									// x and y are written back through separate copies because
									// pixelInset returns a Rect by value.
									Rect tempLeftSprite = JoyPadBGLeft.guiTexture.pixelInset;
									tempLeftSprite.x = movePOSleftX;
									JoyPadBGLeft.guiTexture.pixelInset = tempLeftSprite;
									
									Rect tempLeftSprite02 = JoyPadBGLeft.guiTexture.pixelInset;
									tempLeftSprite02.y = movePOSLeftY;
									JoyPadBGLeft.guiTexture.pixelInset = tempLeftSprite02;
								}
							}
						}
					
						//right touch down
						if(rightStickDown == false){						
							rightStickDown = IsThumbInsideBounds(Touch.position, rightStickBounds);
							if(rightStickDown){
								rightStickTouchId = Touch.fingerId;
								// Records the starting x; horizontal motion of this finger later
								// turns the player, and touching the pad starts attacking at once.
								rightStickStartPOS = Touch.position.x;
								if(RightStickEnabled){
									moveRight(Touch.position.x, rightStickCenter.y);
									MainPlayer.isAttacking = true;
								}
								
							}
						}
						
						
						// A touch outside both stick regions claims drag rotation if it is free;
						// since the left region spans half the screen, such touches lie on the
						// right half outside the pad.
						if(!dragRotateDown && !IsThumbInsideBounds(Touch.position, rightStickBounds) && !IsThumbInsideBounds(Touch.position, leftStickBounds)){
							dragRotateDown = true;
							dragTouchId = Touch.fingerId;
							dragStartPOS = Touch.position.x;						
						}			
					
					} else if(Touch.phase == TouchPhase.Moved){
					
						if(leftStickDown && leftStickTouchId == Touch.fingerId){						
							moveLeft(Touch.position.x, Touch.position.y);
							
							// Movement is the thumb's offset from the floating center, quantised
							// per axis.
							Vector2 joyVector = Touch.position - leftStickCenter;
							
							int deadX = 1;
							int deadY = 80;
						    int runSpeed = 40;
						    int walkSpeed = 80;
							
						    float moveX = 0;
						    float moveY = 0;
						    float x = joyVector.x;
						    float y = joyVector.y;
						    
						    // x gives ±1 beyond 80 pixels, ±0.5 between 40 and 80, and 0
						    // otherwise; y gives ±1 beyond 80 and ±0.5 between 1 and 80. For
						    // example, an offset of (60, -100) gives moveX 0.5 and moveY -1.
						    if(Mathf.Abs(x) > walkSpeed)
					       		moveX = x > 0 ? 1 : -1;
						    else if(Mathf.Abs(x) > runSpeed && Mathf.Abs(x) < walkSpeed)
					       		moveX = x > 0 ? 0.5f : -0.5f;
					  
						    if(Mathf.Abs(y) > deadY)
					       		moveY = y > 0 ? 1 : -1;
						    else if(Mathf.Abs(y) > deadX && Mathf.Abs(y) < deadY)
					       		moveY = y > 0 ? 0.5f : -0.5f;
					  
							if(LeftStickEnabled){
								// Horizontal offsets within 40 pixels are sent as 0.
								if(Mathf.Abs(x) > runSpeed){
									MainPlayer.SetMovementX(moveX);				
							    } else {
									MainPlayer.SetMovementX(0);
							    }	
					
								if(Mathf.Abs(y) > deadX) {
									MainPlayer.SetMovementY(moveY);				
								} else {
								 	MainPlayer.SetMovementY(0);
								}
							}
						
							
						
						}
						
						if(rightStickDown && rightStickTouchId == Touch.fingerId){
							// Rotation is the x change since the last frame times dragMultiplier,
							// e.g. 20 pixels at 0.17 gives 3.4. The start point is then advanced,
							// so the next frame measures only new motion.
							float rotation = (Touch.position.x - rightStickStartPOS) * dragMultiplier;
							if(RightStickEnabled) MainPlayer.SetRotationX(rotation);
							rightStickStartPOS = Touch.position.x;
							// The knob follows the finger only horizontally; its y stays at the
							// pad center.
							moveRight(Touch.position.x, rightStickCenter.y);
						}
						
						if(dragRotateDown && dragTouchId == Touch.fingerId){
							float dragRotation = (Touch.position.x - dragStartPOS)*dragMultiplier;
							if(RotationEnabled) MainPlayer.SetRotationX(dragRotation); 
							dragStartPOS = Touch.position.x;
						}
					
					} else if(Touch.phase == TouchPhase.Stationary){
						// A finger that holds still stops turning, since rotation comes only from
						// per-frame movement.
						if(rightStickDown && rightStickTouchId == Touch.fingerId){
							MainPlayer.SetRotationX(0);
							rightStickStartPOS = Touch.position.x;
						}
				
						if(dragRotateDown && dragTouchId == Touch.fingerId){
							MainPlayer.SetRotationX(0);
							dragStartPOS = Touch.position.x;
						}
						
					
					} else if(Touch.phase == TouchPhase.Ended || Touch.phase == TouchPhase.Canceled){
						// Each control is released only by the finger that claimed it.
						if(leftStickDown && leftStickTouchId == Touch.fingerId){
							LeftTouchEnd();						
						}
					
						if(rightStickDown && rightStickTouchId == Touch.fingerId){
							RightTouchEnd();					
						}
					
						if(dragRotateDown && dragTouchId == Touch.fingerId){
							DragTouchEnd();					
						}
					
					}
				}
			
			}else{	//keyboard controls	
				if(LeftStickEnabled){			
					MainPlayer.SetMovementX(Input.GetAxis("Horizontal"));
					MainPlayer.SetMovementY(Input.GetAxis("Vertical"));
				}
			
				if(RotationEnabled){						
					// The horizontal mouse axis is scaled by 5 for turning, and holding the left
					// mouse button means attacking.
					MainPlayer.SetRotationX(Input.GetAxis("Mouse X")*5);
				}
			
				if(RightStickEnabled){
					if(Input.GetMouseButton(0)){
						MainPlayer.isAttacking = true;			
					} else {
						MainPlayer.isAttacking = false;
					}
				}
			}
		} else {
			// While the game is stopped, all controls are released each frame, so the player does
			// not keep moving, turning or attacking when play resumes.
			LeftTouchEnd();
			RightTouchEnd();
			DragTouchEnd();
		}
	}
	
///////////////////////////////////////////////////////////////////////////////////////////////////
	
	private void hideLeft(){
		JoyPadLeft.enabled = false;
		JoyPadBGLeft.enabled = false;
	}
	
	private void showLeft(){
		JoyPadLeft.enabled = true;
		JoyPadBGLeft.enabled = true;
	}
	
	/// <summary>
	/// Clears movement, frees the finger id, returns the knob to the last floating center and hides
	/// the left stick.
	/// </summary>
	private void LeftTouchEnd(){
		leftStickDown = false;
		MainPlayer.SetMovementX(0);
		MainPlayer.SetMovementY(0);
		leftStickTouchId = -1;
		moveLeft(leftStickCenter.x, leftStickCenter.y);
		hideLeft();
	}
	
	/// <summary>
	/// The right stick stays visible; releasing it stops turning and attacking.
	/// </summary>
	private void RightTouchEnd(){
		rightStickDown = false;
		MainPlayer.SetRotationX(0);
		rightStickTouchId = -1;
		moveRight(rightStickCenter.x, rightStickCenter.y);
		MainPlayer.isAttacking = false;
	}
	
	/// <summary>
	/// Frees the drag finger and stops any turning it caused.
	/// </summary>
	private void DragTouchEnd(){
		dragRotateDown = false;
		dragTouchId = -1;
		dragRotation = 0;
		MainPlayer.SetRotationX(0);
	}
	
	private bool IsThumbInsideBounds( Vector2 touchPosition, Rect analogBounds ){
		return analogBounds.Contains(touchPosition);
	}
	
	
	/// <summary>
	/// Places the left knob so its middle sits on the point, clamped so the middle stays within
	/// half a knob width or height of the stick center. For example, a 64-pixel knob with center x
	/// 100 keeps moveToX between 36 and 100, so its middle ranges from 68 to 132.
	/// </summary>
	private void moveLeft(float xPOS, float yPOS){
		float moveToX = xPOS - JoyPadLeft.guiTexture.pixelInset.width * 0.5f;
		float moveToY = yPOS - JoyPadLeft.guiTexture.pixelInset.height * 0.5f;
		
		moveToX = Mathf.Clamp(moveToX, leftStickCenter.x - JoyPadLeft.guiTexture.pixelInset.width, leftStickCenter.x);
		moveToY = Mathf.Clamp(moveToY, leftStickCenter.y - JoyPadLeft.guiTexture.pixelInset.height, leftStickCenter.y);
		
		Rect temp = JoyPadLeft.guiTexture.pixelInset;
		temp.x = moveToX;
		JoyPadLeft.guiTexture.pixelInset = temp;
		float tempFloat = moveToY;
		Rect temp02 = JoyPadLeft.guiTexture.pixelInset;
		temp02.y = tempFloat;
		JoyPadLeft.guiTexture.pixelInset = temp02;
	}
	
	/// <summary>
	/// Same placement and clamping for the right knob around rightStickCenter.
	/// </summary>
	private void moveRight(float xPOS, float yPOS){
		float moveToX = xPOS - JoyPadRight.guiTexture.pixelInset.width * 0.5f;
		float moveToY = yPOS - JoyPadRight.guiTexture.pixelInset.height * 0.5f;
		
		moveToX = Mathf.Clamp(moveToX, rightStickCenter.x - JoyPadRight.guiTexture.pixelInset.width, rightStickCenter.x);
		moveToY = Mathf.Clamp(moveToY, rightStickCenter.y - JoyPadRight.guiTexture.pixelInset.height, rightStickCenter.y);
		
		Rect temp = JoyPadRight.guiTexture.pixelInset;
		temp.x = moveToX;
		JoyPadRight.guiTexture.pixelInset = temp;
		float tempFloat = moveToY;
		Rect temp02 = JoyPadRight.guiTexture.pixelInset;
		temp02.y = tempFloat;
		JoyPadRight.guiTexture.pixelInset = temp02;
	}
}
