/*
 * Turns keyboard, tilt-and-swipe touch, or gamepad input into per-frame action flags (jump, slide,
 * left or right turn, power turn) and a lateral target TrgZPos, which other components read.
 * ActiveInput chooses one scheme. Each Update clears the flags first, so they are true only on the
 * frame an action is detected. All reads go through Moga_Input, and Start registers gamepad
 * buttons and axes when the Gamepad scheme is selected. Keyboard keys can also call the player's
 * boost methods directly, and on touch a double tap activates a boost.
 */
using System;
using UnityEngine;

[Serializable]
public class Core_ControlsSc : MonoBehaviour
{
    public ControlInput ActiveInput;
    /// <summary>
    /// Half-range of the lateral target; the coin controller also copies it as its lane width.
    /// </summary>
    public float ZWidth = 0.08f;
    public float ZSpeed = 0.0075f;
    public float ZTabletSensitivity = 0.1f;
    public float TurnDistance;
    public float SlidingTime;
    Moga_Input Input;
    bool JoystickSwitch;
    /// <summary>
    /// These flags are runtime-only and are rewritten every frame.
    /// </summary>
    [NonSerialized]
    public float TrgZPos;
    [NonSerialized]
    public bool JumpInput;
    [NonSerialized]
    public bool PowerTurn;
    [NonSerialized]
    public bool TurnLInput;
    [NonSerialized]
    public bool TurnRInput;
    [NonSerialized]
    public bool SlideInput;
    public AnimationCurve ZSmooth;
    Vector2 TouchStartPos;
    Touch ActiveTouch;
    bool TouchConsumed;
    float DubleTapTimer;
    int DubleTapCount;

    public virtual void Start()
    {
        // Adds Moga_Input at runtime and registers four buttons and two axes with it before Update
        // reads them.
        if ((this.ActiveInput == ControlInput.Gamepad))
        {
            this.gameObject.AddComponent(typeof(Moga_Input));
            this.Input = (Moga_Input)this.gameObject.GetComponent(typeof(Moga_Input));
            Moga_Input.RegisterInputKey(KeyCode.JoystickButton1, 102);
            Moga_Input.RegisterInputKey(KeyCode.JoystickButton3, 103);
            Moga_Input.RegisterInputKey(KeyCode.JoystickButton2, 104);
            Moga_Input.RegisterInputKey(KeyCode.JoystickButton4, 105);
            Moga_Input.RegisterInputAxis("LookHorizontal", 11);
            Moga_Input.RegisterInputAxis("LookVertical", 14);
        }
    }

    public virtual void Update()
    {
        // The horizontal axis is negated, so pressing right gives a negative TrgZPos. Q is a left
        // power turn, while E is a plain right turn.
        if((this.ActiveInput == ControlInput.Keyboard))
        {
            this.JumpInput = false;
            this.TurnLInput = false;
            this.TurnRInput = false;
            this.SlideInput = false;
            this.PowerTurn = false;
            this.TrgZPos = (this.ZWidth * -Moga_Input.GetAxisRaw("Horizontal"));
            this.JumpInput = Moga_Input.GetKeyDown(KeyCode.W);
            this.TurnRInput = Moga_Input.GetKeyDown(KeyCode.E);
            this.SlideInput = Moga_Input.GetKeyDown(KeyCode.S);
            if(Moga_Input.GetKeyDown(KeyCode.Q))
            {
                this.TurnLInput = true;
                this.PowerTurn = true;
            }
            if(Moga_Input.GetKeyDown(KeyCode.Alpha1))
            {
                GameInfo.PlayerSc.Boost_AddShield(5);
            }
            if(Moga_Input.GetKeyDown(KeyCode.Alpha2))
            {
                GameInfo.PlayerSc.Boost_AddInviRun(5);
            }
            if(Moga_Input.GetKeyDown(KeyCode.Alpha3))
            {
                GameInfo.PlayerSc.Boost_AddMagnet(5);
            }
            if(Moga_Input.GetKeyDown(KeyCode.C)) {
                GameInfo.PlayerSc.ActivateBoost();                
            }
        }
        if((this.ActiveInput == ControlInput.Tablet))
        {
            // Tilt sets the lateral target. For example, acceleration x 0.5 times sensitivity 0.1
            // gives -0.05, which lies inside ±0.08.
            this.TrgZPos = Mathf.Clamp((-Moga_Input.acceleration.x * this.ZTabletSensitivity), -this.ZWidth, this.ZWidth);
            this.JumpInput = false;
            this.TurnLInput = false;
            this.TurnRInput = false;
            this.SlideInput = false;
            this.PowerTurn = false;
            if((Moga_Input.touchCount > 0))
            {
                // Only the first touch is tracked.
                this.ActiveTouch = Moga_Input.GetTouch(0);
                if((this.ActiveTouch.phase == TouchPhase.Began))
                {
                    this.TouchStartPos = this.ActiveTouch.position;
                    this.TouchConsumed = false;
                }
                var swipe = (this.TouchStartPos - this.ActiveTouch.position);
                // The swipe is start minus current, converted to hundredths of an inch with
                // Screen.dpi, so a finger moving left gives positive x. For example, 70 px at 200
                // dpi gives 35.
                var swipeInch = new Vector2((100 * (swipe.x / Screen.dpi)), (100 * (swipe.y / Screen.dpi)));
                if((this.ActiveTouch.phase == TouchPhase.Moved && !this.TouchConsumed))
                {
                    // A swipe counts once it passes 0.25 inch horizontally or 0.16 inch vertically
                    // and about 11 px on screen (sqrMagnitude 120); TouchConsumed allows one
                    // action per touch.
                    if(Mathf.Abs(swipeInch.x) > 25 || !(Mathf.Abs(swipeInch.y) <= 16))
                    {
                        if(((TouchStartPos - this.ActiveTouch.position).sqrMagnitude > 120))
                        {
                            this.TouchConsumed = true;
                            // When the swipe is mostly horizontal, more than 0.35 inch gives a
                            // power turn and less gives a plain turn; positive x (finger moved
                            // left) turns left.
                            if((Mathf.Abs(swipeInch.x) * 1.4f > Mathf.Abs(swipeInch.y)))
                            {
                                if((swipeInch.x > 35))
                                {
                                    this.TurnLInput = true;
                                    this.PowerTurn = true;
                                }
                                else
                                {
                                    if((swipeInch.x < -35))
                                    {
                                        this.TurnRInput = true;
                                        this.PowerTurn = true;
                                    }
                                    else
                                    {
                                        if((swipeInch.x < 0))
                                        {
                                            this.TurnRInput = true;
                                        }
                                        else
                                        {
                                            this.TurnLInput = true;
                                        }
                                    }
                                }
                            }
                            // This test does not depend on the horizontal one, so a diagonal swipe
                            // with |y|/1.4 < |x| < 1.2|y| sets both a turn and a jump or slide.
                            // Negative y (finger moved up) means jump.
                            if((Mathf.Abs(swipeInch.x) < (Mathf.Abs(swipeInch.y) * 1.2f)))
                            {
                                if((swipeInch.y < 0))
                                {
                                    this.JumpInput = true;
                                }
                                else
                                {
                                    this.SlideInput = true;
                                }
                            }
                        }
                    }
                }
                // Each lifted touch counts as a tap and opens a 0.2 second window; a second tap
                // inside the window activates a boost, and the count resets when the window
                // lapses.
                if((this.ActiveTouch.phase == TouchPhase.Ended))
                {
                    ++this.DubleTapCount;
                    this.DubleTapTimer = (Time.time + 0.2f);
                }
            }
            if(((this.DubleTapCount > 0) && (Time.time > this.DubleTapTimer)))
            {
                this.DubleTapCount = 0;
            }
            if((this.DubleTapCount > 1))
            {
                this.DubleTapCount = 0;
                GameInfo.PlayerSc.ActivateBoost();
            }
        }
        if((this.ActiveInput == ControlInput.Gamepad))
        {
            this.JumpInput = false;
            this.TurnLInput = false;
            this.TurnRInput = false;
            this.SlideInput = false;
            this.TrgZPos = (-Moga_Input.GetAxis("LookHorizontal") * this.ZWidth);
            // JoystickSwitch rearms only after the stick returns within 0.25 of centre, so holding
            // it up (below -0.7) or down (above 0.7) gives a single jump or slide.
            if(this.JoystickSwitch && Moga_Input.GetAxis("LookVertical") < -0.7f)
            {
                this.JumpInput = true;
                this.JoystickSwitch = false;
            }
            if(this.JoystickSwitch && Moga_Input.GetAxis("LookVertical") > 0.7f)
            {
                this.SlideInput = true;
                this.JoystickSwitch = false;
            }
            if(!this.JoystickSwitch && Mathf.Abs(Moga_Input.GetAxis("LookVertical")) < 0.25f)
            {
                this.JoystickSwitch = true;
            }
            // Buttons 1 and 2 turn left, and buttons 3 and 4 turn right.
            if(Moga_Input.GetKeyDown(KeyCode.JoystickButton1) || Moga_Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                this.TurnLInput = true;
            }
            if(Moga_Input.GetKeyDown(KeyCode.JoystickButton3) || Moga_Input.GetKeyDown(KeyCode.JoystickButton4))
            {
                this.TurnRInput = true;
            }
        }
    }

    public virtual void Main()
    {
    }

}
