using UnityEngine;

/// <summary>
/// Moves the hero in one of four directions every physics step. The direction comes from arrow keys
/// or a one-finger swipe and holds until the next input.
/// </summary>
public class Hero_MoveController_Rotate : MonoBehaviour {

    public float moveSpeed;                     //hero move speed
    public float maxSwipeTime;                  //max swipe time      (not used this time)
    public float minSwipeDist;                  //min swipe distance    (not used this time)
    public float allowedOffset;                 //swipe offset        (not used this time)
    public direction startingHeroDirection;     //starting direction of the hero

    private float startTime;
    /// <summary>
    /// While true, the next finished touch is ignored; the flag is cleared at the end of that
    /// touch.
    /// </summary>
    private bool levelStarted = true;           //flag used to initiate first movement
    private bool isSwipe;
    private Vector2 startPos;
    private Vector3 heroEulerAngle;
    private direction currentHeroDirection;     //current hero direction
    private Vector2 endPos;
    private Vector2 currentSwipe;
    private Rigidbody rb;                       //rigid body of the hero
    private Animator moveAnim;                  //animator attached to the hero movement
    private GameObject[] boosters;

    private bool up;
    private bool down;
    private bool right;
    private bool left;

    private bool firstSwipe;                    //check if the hero has started moving once

    private Vector3 fp;                         //finger press position
    private Vector3 lp;                        //last drag position
    private float dragDistance;  //minimum distance for a swipe to be registered

    



	// Use this for initialization
	void Awake () {

        // Integer arithmetic truncates: a screen 1079 pixels high gives 53.
        dragDistance = Screen.height * 5 / 100;                 //5% of the screen height
        // The hero stands still until the first input.
        currentHeroDirection = direction.None;                  
        rb = GetComponent<Rigidbody>();
        moveAnim = GetComponent<Animator>();
    }

    private void Start()
    {
        boosters = GameObject.FindGameObjectsWithTag("Booster");        //find booster objects in the scene

        currentHeroDirection = direction.None;
        print("Direction set to none");

    }

	// Update is called once per frame
	void Update () {

        KeyInputMove();                 //swipe using keyboard input
        TouchInputMove();               //swipe using touch input
	}


    private void FixedUpdate()
    {
        
        // With no direction, the rigidbody is not moved at all.
        if (currentHeroDirection != direction.None)             //if the hero has a movement direction
        {
            if(currentHeroDirection == direction.Up)
            {
                Debug.Log("Up");
                // Animator "Direction" values: 0 up, 1 right, 2 down, 3 left.
                moveAnim.SetInteger("Direction", 0);            //upward move animation

                // moveSpeed is in units per second: at 5 with a 0.02 s fixed step the hero moves
                // 0.1 per step. Movement stays in the x-y plane.
                rb.MovePosition(rb.position + new Vector3(0, moveSpeed, 0) * Time.fixedDeltaTime);          //update rigidbody position
            }
            else if(currentHeroDirection == direction.Down)
            {
                moveAnim.SetInteger("Direction", 2);            //downward move animation

                rb.MovePosition(rb.position + new Vector3(0, -moveSpeed, 0) * Time.fixedDeltaTime);         //update rigidbody position   
            }
            else if (currentHeroDirection == direction.Right)
            {
                moveAnim.SetInteger("Direction", 1);            //right move animation

                rb.MovePosition(rb.position + new Vector3(moveSpeed, 0, 0) * Time.fixedDeltaTime);          //update rigidbody position
            }
            else if (currentHeroDirection == direction.Left)
            {
                moveAnim.SetInteger("Direction", 3);            //left move animation

                rb.MovePosition(rb.position + new Vector3(-moveSpeed, 0, 0) * Time.fixedDeltaTime);     //update rigidbody position
            }
            
            
            
            
        }
    }

    void KeyInputMove()                 //swipe using keyboard keys
    {
        // GetKey is true while a key is held, and later checks override earlier ones, so with
        // several arrows held Left wins.
        if(Input.GetKey(KeyCode.UpArrow))
        {
            currentHeroDirection = direction.Up;

            // Tooltips are removed only on the first input of the level.
            if (!firstSwipe)
            {
                RemoveBoosterButtons();             //remove booster tooltips  (they wont be used)
                firstSwipe = true;
            }
        }


        if (Input.GetKey(KeyCode.DownArrow))
        {
            currentHeroDirection = direction.Down;

            if (!firstSwipe)
            {
                RemoveBoosterButtons();             //remove booster tooltips  (they wont be used)
                firstSwipe = true;
            }
        }


        if (Input.GetKey(KeyCode.RightArrow))
        {
            currentHeroDirection = direction.Right;

            if (!firstSwipe)
            {
                RemoveBoosterButtons();             //remove booster tooltips  (they wont be used)
                RemoveBoosterButtons();
                firstSwipe = true;
            }
        }


        if (Input.GetKey(KeyCode.LeftArrow))
        {
            currentHeroDirection = direction.Left;

            if (!firstSwipe)
            {
                RemoveBoosterButtons();             //remove booster tooltips  (they wont be used)
                firstSwipe = true;
            }
        }
    }

    void TouchInputMove()               //swipe using touch drag
    {
        // Only single-finger gestures count; while a second finger is down, positions are not
        // updated.
        if(Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);            //get the first touch
            
            if (touch.phase == TouchPhase.Began)                 //touch has just began
            {
                
                fp = touch.position;                         //store the inital press position
                // Resetting lp means a touch with no movement measures zero distance.
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved)       //touch is moved
            {
                
                lp = touch.position;                    //drag position
            }
            else if(touch.phase == TouchPhase.Ended)        //touch has ended, use swipe controls
            {
                if (!levelStarted)                      //hero will not move without this flag
                {

                    // The end position is used, not the last Moved one.
                    lp = touch.position;
                    Debug.Log("Swipe DistX: " + (lp.x - fp.x));                      //swipe distance in horrizontal
                    Debug.Log("Swipe DistY: " + (lp.y - fp.y));                      //swipe distance in vertical
                    Debug.Log("Min Swipe Dist: " + dragDistance);

                    //if the drag distance is greater than 5% of the screen height
                    if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                    {
                        //if swiped horrizontally
                        if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                        {

                            //swiped to the right
                            if (lp.x > fp.x)
                            {

                                Debug.Log("Right Swipe");
                                currentHeroDirection = direction.Right;

                                if (!firstSwipe)
                                {
                                    firstSwipe = true;
                                    RemoveBoosterButtons();             //remove booster tooltips  (they wont be used)
                                }
                            }
                            else    //swiped to the left
                            {

                                Debug.Log("Left Swipe");
                                currentHeroDirection = direction.Left;

                                if (!firstSwipe)
                                {
                                    firstSwipe = true;
                                    RemoveBoosterButtons();             //remove booster tooltips  (they wont be used)
                                }
                            }
                        }
                        else        //if swiped vertically
                        {
                            
                            //swiped upward
                            if (lp.y > fp.y)
                            {

                                Debug.Log("Up Swipe");
                                currentHeroDirection = direction.Up;

                                if (!firstSwipe)
                                {
                                    firstSwipe = true;
                                    RemoveBoosterButtons();             //remove booster tooltips  (they wont be used)
                                }
                            }
                            else        //swiped downward
                            {
                                Debug.Log("Down Swipe");
                                currentHeroDirection = direction.Down;

                                if (!firstSwipe)
                                {
                                    firstSwipe = true;
                                    RemoveBoosterButtons();             //remove booster tooltips  (they wont be used)
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("Tap");                //responds to a tap
                    }
                }
                // Cleared after the check, so only the first finished touch after
                // SetLevelStarted(true) is skipped.
                levelStarted = false;                   //end of first swipe
                
            }
            

        }
    }


    public void Go(int dir)                     //(not used this time)
    {
        // dir is ignored.
        currentHeroDirection = startingHeroDirection;       //set the default starting hero direction
    }


    public void RotateRight()                   //rotate hero animation index to the right (not used this time)
    {
        // With no direction yet, turning leaves it at None.
        switch (currentHeroDirection)
        {
            case direction.Up:
                currentHeroDirection = direction.Right;
                break;
            case direction.Right:
                currentHeroDirection = direction.Down;
                break;
            case direction.Down:
                currentHeroDirection = direction.Left;
                break;
            case direction.Left:
                currentHeroDirection = direction.Up;
                break;
            default:
                print("Default Case");
                break;
        }
    }

    public void RotateLeft()                //rotate hero animation index to the left (not used this time)
    {
        switch (currentHeroDirection)
        {
            case direction.Up:
                currentHeroDirection = direction.Left;
                break;
            case direction.Left:
                currentHeroDirection = direction.Down;
                break;
            case direction.Down:
                currentHeroDirection = direction.Right;
                break;
            case direction.Right:
                currentHeroDirection = direction.Up;
                break;
            default:
                print("Default Case");
                break;
        }
    }

    public void SpeedUp()               //increase speed by two times (not used this time)
    {
        // Doubles the stored speed, so repeated calls compound.
        moveSpeed = moveSpeed * 2;
    }

    public void Stop()                  //stop hero movement       (not used this time)
    {
        // Direction is kept, so FixedUpdate keeps calling MovePosition with a zero offset.
        moveSpeed = 0;
        rb.MovePosition(rb.position);
    }


    public void ResetCurrentHeroDirection()         //(not used this time)
    {
        currentHeroDirection = direction.None;
    }


    //fade tooltips for boosters after the first turn
    public void RemoveBoosterButtons()
    {
        // Every booster must have an Animator with an "Exit" trigger. The array is cached at
        // Start, so a booster destroyed since then throws here.
        foreach(GameObject booster in boosters)
        {
            booster.GetComponent<Animator>().SetTrigger("Exit");
        }
    }


    //mutator methods
    public void SetLevelStarted(bool x)
    {
        // Passing true makes the next finished touch be ignored.
        levelStarted = x;
    }

}
