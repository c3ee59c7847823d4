/*
 * Drives a tank across a grid of whole-unit cells, moving one cell per step and choosing Animator
 * clips by facing and tank kind. Each LateUpdate either hands control to the AI component, or
 * reads the joystick, checks with CheckCurrDir that no other tank or Phoenix sits ahead, and
 * starts Move, which picks one of MoveUp, MoveDown, MoveLeft or MoveRight. Those coroutines ask
 * the map whether the next cell can be entered, then set isDoneStepMove false. MoveStep then
 * glides the tank to the rounded target cell over later frames until it lands exactly on it.
 * InitMove needs the Animator that Awake looks up, so it must run after Awake.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
    /// <summary>
    /// Move values mean travelling in a direction; Idle values are used only to pick standing clips
    /// and as InitMove's starting facing.
    /// </summary>
    public enum Direct
    {
        MoveUp,
        MoveDown,
        MoveLeft,
        MoveRight,
        IdleUp,
        IdleDown,
        IdleRight,
        IdleLeft
    }

    [HideInInspector] public float speedInit;
    /// <summary>
    /// Speed actually used for stepping; a value assigned here lasts only until the next unfrozen,
    /// unpaused LateUpdate recomputes it from speedInit.
    /// </summary>
    public float currSpeed;

    /// <summary>
    /// Last travel direction, always one of the four Move values; it decides the idle clip, the
    /// rounding in DetectCeilOrFloor and what CurrentDirect reports.
    /// </summary>
    private Direct moveDirect;
    /// <summary>
    /// Unit vector of the step just started; only used for the first-frame nudge in the MoveX
    /// coroutines.
    /// </summary>
    private Vector2 vectorDir = Vector2.up;
    /// <summary>
    /// True once the idle clip and sounds have been switched for the current stop, so the idle
    /// branch of LateUpdate runs once per stop.
    /// </summary>
    private bool isIdle = true;
    /// <summary>
    /// False while the tank is between cells; while false, every MoveX call and LateUpdate only
    /// continues MoveStep instead of turning or starting a new step.
    /// </summary>
    private bool isDoneStepMove = true;

    private Rigidbody2D rb2D;
    private ETCJoystick etcJoystick;
    private Animator animator;
    private MapManager mapManager;

    private const string Vertical = "Vertical";
    private const string Horizontal = "Horizontal";

    #region Animation of movement

    private string AnimMoveUp;
    private string AnimMoveDown;
    private string AnimMoveRight;
    private string AnimMoveLeft;
    private string AnimIdleUp;
    private string AnimIdleDown;
    private string AnimIdleRight;
    private string AnimIdleLeft;

    #endregion    

    private float axisX, axisY;
    private bool isFreeze;
    /// <summary>
    /// Written as the out value of the map's CheckMove on each step attempt, so the half-speed rule
    /// in LateUpdate follows the cell last checked.
    /// </summary>
    private bool isMud;
    /// <summary>
    /// Keeps the move sound and music swap from repeating every frame while input is held.
    /// </summary>
    private bool isSoundMoving;

    //State AI
    public delegate void OnDirectChange(Direct direct);

    /// <summary>
    /// Raised with a Move value whenever a MoveX coroutine begins a step attempt or
    /// ChangeDirWithOutMove turns the tank, even when the map then refuses the move.
    /// </summary>
    public event OnDirectChange eventOnDirectChange;

    private Player.TypeControl typeControl;

    private AI ai;
    private Tank tank;
    /// <summary>
    /// Cleared by InitMove so LateUpdate reports leaving the spawn cell to the map once per spawn.
    /// </summary>
    private bool isMoveOutSpawner;

    private ETCJoystick joystick;

    private void Awake()
    {
        rb2D = GetComponent<Rigidbody2D>();
        etcJoystick = FindObjectOfType<ETCJoystick>();
        // The Animator is taken from the second child of this object, so the child order matters.
        animator = transform.GetChild(1).GetComponent<Animator>();
        mapManager = FindObjectOfType<MapManager>();
        ai = GetComponent<AI>();
        tank = GetComponent<Tank>();

        if (typeControl == Player.TypeControl.Player)
        {
            joystick = FindObjectOfType<ETCJoystick>();
        }
    }

    private void LateUpdate()
    {       
        // While frozen or paused nothing moves; for player control a half-done step stays mid-cell
        // and resumes through MoveStep afterwards, because isDoneStepMove is still false.
        if (isFreeze || GameState.Instance.State == GameState.States.Paused)
        {
            return;
        }

        // Example: speedInit 6 gives currSpeed 3 on mud. Recomputing each frame means a change to
        // speedInit takes effect on the next frame.
        if (isMud)
        {
            currSpeed = speedInit / 2;
        }
        else
        {
            currSpeed = speedInit;
        }

        if (typeControl == Player.TypeControl.AI)
        {
           
            // The tank counts as out of the spawn once its rounded-up cell differs from the spawn
            // position; the flag keeps CheckOutSpawner to a single call.
            if (CeilPosition(transform.position, true) != (Vector3)tank.currPosSpawn.Position && !isMoveOutSpawner)
            {
                isMoveOutSpawner = true;
                mapManager.CurrentMap.CheckOutSpawner(tank.currPosSpawn.Position);
            }

            // AI tanks return here, so the joystick, sound and idle handling below apply only to
            // player control.
            ai.AIUpdate();
            return;
        }

        // The joystick only starts or continues a move when no other tank or Phoenix blocks the
        // direction it asks for (the axis Move picks), per CheckCurrDir.
        float stickX = ETCInput.GetAxis(Horizontal), stickY = ETCInput.GetAxis(Vertical);
        // The larger stick magnitude wins and a tie goes horizontal because CompareXY uses >=;
        // e.g. (0.5, -0.5) asks for right and (0.2, -0.7) asks for down.
        Vector2 askedDir = CompareXY(stickX, stickY) ? (stickX > 0 ? Vector2.right : Vector2.left) : (stickY > 0 ? Vector2.up : Vector2.down);
        if ((stickY != 0 || stickX != 0)
            && typeControl == Player.TypeControl.Player && CheckCurrDir(askedDir))
        {
            isIdle = false;
            // StartCoroutine runs Move up to its first yield at once, so the chosen MoveX
            // coroutine acts in this same frame.
            StartCoroutine(Move(joystick));

            // isSoundMoving is cleared only in the idle branch, so the swap happens on the first
            // moving frame after each stop.
            if (!isSoundMoving)
            {
                isSoundMoving = true;
                SoundController.Instance.PlayTankMove();
                SoundController.Instance.StopMusicBG();
            }
        }
        else if (!isIdle && isDoneStepMove)
        {
            // Reached when input stops or the way ahead is blocked and the tank sits on a whole
            // cell; a stop mid-step first finishes the step through the branch below.
            isIdle = true;

            switch (moveDirect)
            {
                case Direct.MoveUp:
                    PlayAnimation(Direct.IdleUp);
                    break;
                case Direct.MoveDown:
                    PlayAnimation(Direct.IdleDown);
                    break;
                case Direct.MoveRight:
                    PlayAnimation(Direct.IdleRight);
                    break;
                case Direct.MoveLeft:
                    PlayAnimation(Direct.IdleLeft);
                    break;
            }

            isSoundMoving = false;
            SoundController.Instance.StopTankMove();
            SoundController.Instance.PlayMusicBG();
        }
        else if (!isDoneStepMove)
        {
            MoveStep();
        }
    }

    #region Init Move

    public void InitMove(Direct dir, TankManager.TankHPType tankType, TankManager.TankType level, Player.TypeControl typeControl,
                            RuntimeAnimatorController animController, float speed)
    {
        this.typeControl = typeControl;
        speedInit = speed;
        currSpeed = speedInit;

        animator.runtimeAnimatorController = animController;
        // Built before the switch so the PlayAnimation calls below use the new names; InitAnimTank
        // itself first plays the move clip of the current moveDirect.
        InitAnimTank(tankType, level);
        isDoneStepMove = true;
        // isIdle starts false so the first frame without input runs the idle branch and plays the
        // matching idle clip.
        isIdle = false;
        isMoveOutSpawner = false;

        // A Move value for dir matches no case, leaving moveDirect unchanged and playing no idle
        // clip.
        switch (dir)
        {
            case Direct.IdleUp:
                moveDirect = Direct.MoveUp;
                PlayAnimation(Direct.IdleUp);
                break;
            case Direct.IdleDown:
                moveDirect = Direct.MoveDown;
                PlayAnimation(Direct.IdleDown);
                break;
            case Direct.IdleRight:
                moveDirect = Direct.MoveRight;
                PlayAnimation(Direct.IdleRight);
                break;
            case Direct.IdleLeft:
                moveDirect = Direct.MoveLeft;
                PlayAnimation(Direct.IdleLeft);
                break;
        }
    }

    /// <summary>
    /// Rebuilds all eight clip names from HP type and level, then plays the move clip for
    /// moveDirect even if the tank is standing still.
    /// </summary>
    public void InitAnimTank(TankManager.TankHPType type, TankManager.TankType level)
    {
        // Needed because AddAnimString appends; without the reset each call would stack another
        // suffix onto the names.
        ResetAnimString();

        AddAnimString(ChangeTankTypeToString(type), ChangeTankLevelToString(level));      

        PlayAnimation(moveDirect);
    }

    /// <summary>
    /// Appends the suffix to each base name, e.g. Tank_Up with W and 1 becomes Tank_Up_W_1.
    /// string.Join treats a null part as empty, so an unmatched type gives a name such as
    /// Tank_Up__1.
    /// </summary>
    private void AddAnimString(string type, string level)
    {
        AnimMoveUp = string.Join("_", AnimMoveUp, type, level);
        AnimMoveDown = string.Join("_", AnimMoveDown, type, level);
        AnimMoveLeft = string.Join("_", AnimMoveLeft, type, level);
        AnimMoveRight = string.Join("_", AnimMoveRight, type, level);

        AnimIdleUp = string.Join("_", AnimIdleUp, type, level);
        AnimIdleDown = string.Join("_", AnimIdleDown, type, level);
        AnimIdleLeft = string.Join("_", AnimIdleLeft, type, level);
        AnimIdleRight = string.Join("_", AnimIdleRight, type, level);
    }

    private void ResetAnimString()
    {
        AnimMoveUp = "Tank_Up";
        AnimMoveDown = "Tank_Down";
        AnimMoveRight = "Tank_Right";
        AnimMoveLeft = "Tank_Left";

        AnimIdleUp = "Tank_Idle_Up";
        AnimIdleDown = "Tank_Idle_Down";
        AnimIdleRight = "Tank_Idle_Right";
        AnimIdleLeft = "Tank_Idle_Left";
    }

    /// <summary>
    /// A carried item overrides the HP colour with I; reading HaveItem needs a Player component on
    /// this object. An unmatched type returns null.
    /// </summary>
    private string ChangeTankTypeToString(TankManager.TankHPType type)
    {
        string tmp = null;

        if (GetComponent<Player>().HaveItem)
        {
            return "I";
        }

        switch (type)
        {
            case TankManager.TankHPType.TankW:
                tmp = "W";
                break;
            case TankManager.TankHPType.TankG:
                tmp = "G";
                break;
            case TankManager.TankHPType.TankY:
                tmp = "Y";
                break;
            case TankManager.TankHPType.TankR:
                tmp = "R";
                break;
        }

        return tmp;
    }

    /// <summary>
    /// NormalTank, FastTank, PowerTank and ArmorTank map to 1 through 4; any other value returns
    /// null.
    /// </summary>
    private string ChangeTankLevelToString(TankManager.TankType level)
    {
        string tmp = null;

        switch (level)
        {
            case TankManager.TankType.NormalTank:
                tmp = "1";
                break;
            case TankManager.TankType.FastTank:
                tmp = "2";
                break;
            case TankManager.TankType.PowerTank:
                tmp = "3";
                break;
            case TankManager.TankType.ArmorTank:
                tmp = "4";
                break;
        }

        return tmp;
    }

    #endregion

    #region Move Main    

    /// <summary>
    /// Picks one direction from the joystick axes and starts its coroutine. Pure axes map directly;
    /// on a diagonal the larger magnitude wins and a tie goes horizontal, e.g. (-0.4, 0.4) goes
    /// left and (0.3, 0.9) goes up. Both axes zero starts nothing.
    /// </summary>
    private System.Collections.IEnumerator Move(ETCJoystick joystick)
    {
        axisX = joystick.axisX.axisValue;
        axisY = joystick.axisY.axisValue;
       
        if (axisX == 0 && axisY > 0)
        {
            StartCoroutine(MoveUp());
        }
        else if (axisX == 0 && axisY < 0)
        {
            StartCoroutine(MoveDown());
        }
        else if (axisX > 0 && axisY == 0)
        {
            StartCoroutine(MoveRight());
        }
        else if (axisX < 0 && axisY == 0)
        {
            StartCoroutine(MoveLeft());
        }
        else if (axisX < 0 && axisY > 0)
        {
            if (CompareXY(axisX, axisY))
            {
                StartCoroutine(MoveLeft());
            }
            else
            {
                StartCoroutine(MoveUp());
            }
        }
        else if (axisX > 0 && axisY > 0)
        {
            if (CompareXY(axisX, axisY))
            {
                StartCoroutine(MoveRight());
            }
            else
            {
                StartCoroutine(MoveUp());
            }
        }
        else if (axisX > 0 && axisY < 0)
        {
            if (CompareXY(axisX, axisY))
            {
                StartCoroutine(MoveRight());
            }
            else
            {
                StartCoroutine(MoveDown());
            }
        }
        else if (axisX < 0 && axisY < 0)
        {
            if (CompareXY(axisX, axisY))
            {
                StartCoroutine(MoveLeft());
            }
            else
            {
                StartCoroutine(MoveDown());
            }
        }   

        // All work is done before this yield, in the frame the coroutine was started.
        yield return 0;
    }

    /// <summary>
    /// Variant driven by ETCInput press queries instead of joystick axis values; each pressed
    /// direction starts its own coroutine, checked in the order right, down, left, up.
    /// </summary>
    private System.Collections.IEnumerator Move()
    {
        if (ETCInput.GetAxisPressedRight(Horizontal))
        {
            StartCoroutine(MoveRight());
        }
        if (ETCInput.GetAxisPressedDown(Vertical))
        {
            StartCoroutine(MoveDown());
        }
        if (ETCInput.GetAxisPressedLeft(Horizontal))
        {
            StartCoroutine(MoveLeft());
        }
        if (ETCInput.GetAxisPressedUp(Vertical))
        {
            StartCoroutine(MoveUp());
        }      

        yield return 0;
    }

    /// <summary>
    /// One frame of upward travel: mid-step it only continues MoveStep; otherwise it faces up,
    /// raises the event, plays the clip and, if the map allows a move up from the rounded-up cell,
    /// starts a new step. MoveDown, MoveRight and MoveLeft follow the same pattern.
    /// </summary>
    public System.Collections.IEnumerator MoveUp()
    {
        if (!isDoneStepMove)
        {
            MoveStep();
        }
        else
        {
            moveDirect = Direct.MoveUp;

            if (eventOnDirectChange != null)
            {
                eventOnDirectChange(Direct.MoveUp);
            }
           
            PlayAnimation(Direct.MoveUp);

            // The map is asked about the cell CeilPosition gives, which equals the tank's position
            // once a finished step has left it on whole coordinates.
            if (mapManager.CurrentMap.CheckMove(Direct.MoveUp, CeilPosition(transform.position, true), out isMud))
            {
                isDoneStepMove = false;
                vectorDir = Vector2.up;
                // The nudge moves the tank off the whole cell so MoveStep's rounding aims at the
                // next cell; from y = 2 without it the target would be 2 and the step would end at
                // once, with it y = 2.08 rounds up to 3.
                transform.Translate(vectorDir * Time.deltaTime * currSpeed);              
            }
        }

        yield return 0;
    }

    public System.Collections.IEnumerator MoveDown()
    {
        if (!isDoneStepMove)
        {
            MoveStep();
        }
        else
        {
            moveDirect = Direct.MoveDown;

            if (eventOnDirectChange != null)
            {
                eventOnDirectChange(Direct.MoveDown);
            }
         
            PlayAnimation(Direct.MoveDown);

            if (mapManager.CurrentMap.CheckMove(Direct.MoveDown, CeilPosition(transform.position, true), out isMud))
            {
                isDoneStepMove = false;
                vectorDir = Vector2.down;
                transform.Translate(vectorDir * Time.deltaTime * currSpeed);
            }
        }

        yield return 0;
    }

    public System.Collections.IEnumerator MoveRight()
    {
        if (!isDoneStepMove)
        {
            MoveStep();
        }
        else
        {
            moveDirect = Direct.MoveRight;

            if (eventOnDirectChange != null)
            {
                eventOnDirectChange(Direct.MoveRight);
            }

            PlayAnimation(Direct.MoveRight);

            if (mapManager.CurrentMap.CheckMove(Direct.MoveRight, CeilPosition(transform.position, true), out isMud))
            {
                isDoneStepMove = false;
                vectorDir = Vector2.right;
                transform.Translate(vectorDir * Time.deltaTime * currSpeed);             
            }
        }

        yield return 0;
    }

    public System.Collections.IEnumerator MoveLeft()
    {
        if (!isDoneStepMove)
        {
            MoveStep();
        }
        else
        {
            moveDirect = Direct.MoveLeft;

            if (eventOnDirectChange != null)
            {
                eventOnDirectChange(Direct.MoveLeft);
            }
           
            PlayAnimation(Direct.MoveLeft);

            if (mapManager.CurrentMap.CheckMove(Direct.MoveLeft, CeilPosition(transform.position, true), out isMud))
            {
                isDoneStepMove = false;
                vectorDir = Vector2.left;
                transform.Translate(vectorDir * Time.deltaTime * currSpeed);         
            }
        }
                
        yield return 0;
    }
       
    /// <summary>
    /// Advances toward the whole cell ahead by at most currSpeed * deltaTime per call. Example:
    /// from (1, 2.08) moving up with currSpeed 4 and deltaTime 0.02, the target is (1, 3) and each
    /// call moves 0.08. MoveTowards returns the target itself on the last call, so the exact Equals
    /// test does end the step.
    /// </summary>
    private void MoveStep()
    {
        // Both axes are rounded the same way; a cross axis that is already whole is left
        // unchanged, so only the travel axis moves.
        Vector3 targetPosition = CeilPosition(transform.position, DetectCeilOrFloor());

        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * currSpeed);
       
        if (transform.position.Equals(targetPosition))
        {                     
            isDoneStepMove = true;      
        }   
    }

    /// <summary>
    /// CeilPosition rounds magnitudes, away from zero for true and toward zero for false, so the
    /// choice flips with the sign of the coordinate to keep the target ahead. Example moving left:
    /// x = 2.3 uses false and aims at 2, x = -2.3 uses true and aims at -3.
    /// </summary>
    private bool DetectCeilOrFloor()
    {
        bool isCeil = true;

        switch (moveDirect)
        {
            case Direct.MoveUp:
                if (transform.position.y >= 0)
                {
                    isCeil = true;
                }
                else
                {
                    isCeil = false;
                }
                break;
            case Direct.MoveDown:
                if (transform.position.y >= 0)
                {
                    isCeil = false;
                }
                else
                {
                    isCeil = true;
                }
                break;
            case Direct.MoveRight:
                if (transform.position.x >= 0)
                {
                    isCeil = true;
                }
                else
                {
                    isCeil = false;
                }
                break;
            case Direct.MoveLeft:
                if (transform.position.x >= 0)
                {
                    isCeil = false;
                }
                else
                {
                    isCeil = true;
                }
                break;
        }

        return isCeil;
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Turns the shown facing and raises the event without moving; moveDirect is not changed, so
    /// CurrentDirect, the idle clip and step rounding still follow the last travelled direction.
    /// Idle values do nothing.
    /// </summary>
    public void ChangeDirWithOutMove(Direct dir)
    {
        switch (dir)
        {
            case Direct.MoveUp:
                if (eventOnDirectChange != null)
                {
                    eventOnDirectChange(Direct.MoveUp);
                }

                PlayAnimation(Direct.MoveUp);
                break;
            case Direct.MoveDown:
                if (eventOnDirectChange != null)
                {
                    eventOnDirectChange(Direct.MoveDown);
                }

                PlayAnimation(Direct.MoveDown);
                break;
            case Direct.MoveLeft:
                if (eventOnDirectChange != null)
                {
                    eventOnDirectChange(Direct.MoveLeft);
                }

                PlayAnimation(Direct.MoveLeft);
                break;
            case Direct.MoveRight:
                if (eventOnDirectChange != null)
                {
                    eventOnDirectChange(Direct.MoveRight);
                }

                PlayAnimation(Direct.MoveRight);
                break;
        }
    }

    /// <summary>
    /// Casts three lines from 1.6 units ahead back to the tank: one through its centre and two
    /// shifted 0.6 to either side across the travel axis. Any hit on a collider tagged Remote,
    /// Player or Phoenix that is not this object returns false; other tags do not block here.
    /// </summary>
    private bool CheckCurrDir(Vector2 dir)
    {
        Vector2 currPos = transform.position;

        Vector2 maxPos = (dir == Vector2.left || dir == Vector2.right) ? new Vector2(currPos.x, currPos.y + 0.6f) : new Vector2(currPos.x + 0.6f, currPos.y);
        Vector2 minPos = (dir == Vector2.left || dir == Vector2.right) ? new Vector2(currPos.x, currPos.y - 0.6f) : new Vector2(currPos.x - 0.6f, currPos.y);
        // For a unit direction this gives length 1.6, e.g. right becomes (1.6, 0).
        dir += new Vector2(dir.x * 0.6f, dir.y * 0.6f);

        // These lines only show the casts in the editor and do not affect the result.
        Debug.DrawLine(currPos + dir, currPos, Color.red);
        Debug.DrawLine(maxPos + dir, maxPos, Color.green);
        Debug.DrawLine(minPos + dir, minPos, Color.green);

        // Linecast reports only the first collider on each line, so a closer collider hides any
        // behind it.
        RaycastHit2D hit = Physics2D.Linecast(currPos + dir, currPos);
        RaycastHit2D hitMin = Physics2D.Linecast(minPos + dir, minPos);
        RaycastHit2D hitMax = Physics2D.Linecast(maxPos + dir, maxPos);

        if (hit.collider != null)
        {
            if (hit.collider.tag == "Remote" || hit.collider.tag == "Player" || hit.collider.tag == "Phoenix")
            {
                if (hit.collider.gameObject != gameObject)
                {
                    return false;
                }
            }          
        }

        if (hitMin.collider != null)
        {
            if (hitMin.collider.tag == "Remote" || hitMin.collider.tag == "Player" || hitMin.collider.tag == "Phoenix")
            {
                if (hitMin.collider.gameObject != gameObject)
                {
                    return false;
                }
            }
        }

        if (hitMax.collider != null)
        {
            if (hitMax.collider.tag == "Remote" || hitMax.collider.tag == "Player" || hitMax.collider.tag == "Phoenix")
            {
                if (hitMax.collider.gameObject != gameObject)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// True when x's magnitude is at least y's, so ties count as horizontal in both LateUpdate and
    /// Move.
    /// </summary>
    private bool CompareXY(float x, float y)
    {
        if (Mathf.Abs(x) >= Mathf.Abs(y))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rounds each coordinate's magnitude, up when isCeil is true and down otherwise, then restores
    /// the sign. Example: (2.3, -1.2) gives (3, -2) with true and (2, -1) with false. The result's
    /// z is always 0.
    /// </summary>
    private Vector3 CeilPosition(Vector2 position,  bool isCeil)
    {
        float x = position.x;
        float y = position.y;

        if (x < 0)
        {
            x = (isCeil) ? -Mathf.CeilToInt(Mathf.Abs(x)) : -Mathf.FloorToInt(Mathf.Abs(x));
        }
        else
        {
            x = (isCeil) ? Mathf.CeilToInt(x) : Mathf.FloorToInt(x);
        }

        if (y < 0)
        {
            y = (isCeil) ? -Mathf.CeilToInt(Mathf.Abs(y)) : -Mathf.FloorToInt(Mathf.Abs(y));
        }
        else
        {
            y = (isCeil) ? Mathf.CeilToInt(y) : Mathf.FloorToInt(y);
        }

        return new Vector3(x, y);
    }

    /// <summary>
    /// Idle values and any unmatched value give Vector2.up.
    /// </summary>
    public Vector2 ConvertDir(Direct dir)
    {
        Vector2 tmp = Vector2.up;

        switch (dir)
        {
            case Direct.MoveUp:
                tmp = Vector2.up;
                break;
            case Direct.MoveDown:
                tmp = Vector2.down;
                break;
            case Direct.MoveRight:
                tmp = Vector2.right;
                break;
            case Direct.MoveLeft:
                tmp = Vector2.left;
                break;
        }

        return tmp;
    }

    /// <summary>
    /// Asks the map whether a move from the rounded-up cell is allowed; it also overwrites isMud,
    /// which changes currSpeed on the next LateUpdate.
    /// </summary>
    public bool CheckMove(Direct dir)
    {
        if (mapManager.CurrentMap.CheckMove(dir, CeilPosition(transform.position, true), out isMud))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plays by state name, so each built name must match a state in the controller assigned by
    /// InitMove.
    /// </summary>
    private void PlayAnimation(Direct direct)
    {
        switch (direct)
        {
            case Direct.MoveUp:
                animator.Play(AnimMoveUp);
                break;
            case Direct.MoveDown:
                animator.Play(AnimMoveDown);
                break;
            case Direct.MoveRight:
                animator.Play(AnimMoveRight);
                break;
            case Direct.MoveLeft:
                animator.Play(AnimMoveLeft);
                break;
            case Direct.IdleUp:
                animator.Play(AnimIdleUp);
                break;
            case Direct.IdleDown:
                animator.Play(AnimIdleDown);
                break;
            case Direct.IdleRight:
                animator.Play(AnimIdleRight);
                break;
            case Direct.IdleLeft:
                animator.Play(AnimIdleLeft);
                break;
        }        
    }  

    #endregion

    #region Getter and Setter

    public Direct CurrentDirect
    {
        get { return moveDirect; }
    }
    
    /// <summary>
    /// Values below 1, including 0 and negatives, are replaced by 4; e.g. 0.5 becomes 4 and 1 stays
    /// 1. currSpeed picks up the change on the next unfrozen, unpaused frame.
    /// </summary>
    public float Speed
    {
        get { return speedInit; }
        set
        {
            if (value < 1)
                speedInit = 4f;
            else
                speedInit = value;
        }
    }

    /// <summary>
    /// While true LateUpdate returns at once, so neither player input nor AIUpdate runs.
    /// </summary>
    public bool IsFreeze
    {
        get { return isFreeze; }
        set { isFreeze = value; }
    }

    #endregion   
}
