/*
 * Moves a computer-controlled tank one step per AIUpdate call. It may pause at random. It keeps
 * its current heading while the way ahead is clear of other tanks, and otherwise picks a new
 * heading by weighted random rolls among the clear ones. CheckCurrDir judges whether a heading is
 * clear by casting three short lines. The step itself goes to the Mover component through its
 * CheckMove test and a move coroutine. The heading, the timers, the candidate list and the roll
 * string all stay in fields between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI : MonoBehaviour 
{
	/// <summary>
	/// Starting heading. It is kept until a check finds it blocked or the change timer in
	/// RandomChangeDir fires.
	/// </summary>
	private Mover.Direct currDir = Mover.Direct.MoveDown;
	private Mover mover;
	private List<Mover.Direct> validDir = new List<Mover.Direct>();
	/// <summary>
	/// Scan order for AddValidDir. It sets the order of the rolls, and so which entry wins a tie in
	/// RandomValidDir.
	/// </summary>
	private Mover.Direct[] fourDir = new Mover.Direct[] {
		Mover.Direct.MoveUp,
		Mover.Direct.MoveDown,
		Mover.Direct.MoveRight,
		Mover.Direct.MoveLeft,
	};
	private bool isStopMove;
	/// <summary>
	/// About every 5 seconds of movement there is a 30% chance of pausing for 1.5 seconds.
	/// </summary>
	private const float TIME_NEXTRD_STOP = 5f;
	private const float TIME_STOP = 1.5f;
	private const int PERCEN_STOP = 30;
	/// <summary>
	/// Counts down to the next pause roll. It starts at 0, so the first AIUpdate rolls at once.
	/// </summary>
	private float timeNextRdStop;
	private float countTimeStop;

	private Map map;
	private bool isCanMove = true;
	private bool resultCanMove = false;

	private string listDir;

	void Awake()
	{
		mover = GetComponent<Mover>();	
		map = GetComponent<Map>();	
	}

	private float countTime;
	public void AIUpdate()
	{
		// While paused, nothing else runs: no roll, no direction check and no move. Once 1.5 s
		// have passed, the pause ends and the next roll is 5 s away.
		if(isStopMove) 
		{ 
			countTimeStop += Time.deltaTime;
			if(countTimeStop >= TIME_STOP) 
			{
				timeNextRdStop = TIME_NEXTRD_STOP;
				isStopMove = false;
			}

			return; 
		}

		if(timeNextRdStop <= 0f)
		{
			// Random.Range with ints excludes the upper bound, so this draws 1..100, and 30 of
			// those values start a pause.
			if(Random.Range(1, 101) <= PERCEN_STOP)
			{
				countTimeStop = 0f;
				isStopMove = true;
			}
			timeNextRdStop = TIME_NEXTRD_STOP;

		}

		timeNextRdStop -= Time.deltaTime;

		// A clear heading is kept unless RandomChangeDir fires. A blocked heading is always
		// replaced, which also refreshes isCanMove.
		if(CheckCurrDir(ConvertDirToVector(currDir)))
		{
			if(RandomChangeDir())
			{
				currDir = RandomDirCanMove(out isCanMove);
			}
		}
		else
		{
			currDir = RandomDirCanMove(out isCanMove);
		}

		// When no other heading was clear, isCanMove is false and currDir already points back. The
		// tank then stays still until a later pick sets isCanMove true again, which happens when
		// the heading is blocked or the change timer fires.
		if (isCanMove)
        {
            // If Mover refuses the step, a new heading is picked now, but the move waits for the
            // next call.
            if (!MoveAI(currDir))
            {
                currDir = RandomDirCanMove(out isCanMove);
            }
        }
	}

	private bool MoveAI(Mover.Direct dir)
	{
		switch (dir) 
		{
			case Mover.Direct.MoveUp:
				if(mover.CheckMove(Mover.Direct.MoveUp))
				{
					resultCanMove = true;
					StartCoroutine(mover.MoveUp());
				}
				else
				{
					resultCanMove = false;
				}
				break;
			case Mover.Direct.MoveDown:
				if (mover.CheckMove(Mover.Direct.MoveDown))
				{
					resultCanMove = true;
					StartCoroutine(mover.MoveDown());
				}
				else
				{
					resultCanMove = false;
				}
				break;
			case Mover.Direct.MoveLeft:
				if (mover.CheckMove(Mover.Direct.MoveLeft))
				{
					resultCanMove = true;
					StartCoroutine(mover.MoveLeft());
				}
				else
				{
					resultCanMove = false;
				}
				break;
			case Mover.Direct.MoveRight:
				if (mover.CheckMove(Mover.Direct.MoveRight))
				{
					resultCanMove = true;
					StartCoroutine(mover.MoveRight());
				}
				else
				{
					resultCanMove = false;
				}
				break;
		}

		return resultCanMove;
	}

	private Mover.Direct RandomDirCanMove(out bool isCanMove)
	{
		listDir = string.Empty;

		isCanMove = true;

		AddValidDir();
		return RandomValidDir(out isCanMove);
	}

	private Mover.Direct RandomValidDir(out bool isCanMove)
	{
		isCanMove = true;

		Mover.Direct curr = currDir;

		// No other heading is clear, so this returns the reverse of the current heading and flags
		// that no move should happen.
		if(validDir.Count == 0)
		{
			isCanMove = false;
			curr = GetBackDir(currDir);
		}
		else
		{

			// Each candidate rolls 1..100 and is kept only below its own cut-off: Up keeps 19
			// values, Down 59, Left and Right 39 each, so Down is favored. A kept entry is written
			// like ":D-45".
			for (int i = 0; i < validDir.Count; i++) 
			{
				if (validDir[i] == Mover.Direct.MoveUp)
	            {
	                int roll = Random.Range(1, 101);
	                if(roll < 20)
	                    listDir += ":U-" + roll;
	            }
	            if (validDir[i] == Mover.Direct.MoveDown)
	            {
	                int roll = Random.Range(1, 101);
	                if(roll < 60)
	                    listDir += ":D-" + roll;
	            }
	            if (validDir[i] == Mover.Direct.MoveLeft)
	            {
	                int roll = Random.Range(1, 101);
	                if(roll < 40)
	                    listDir += ":L-" + roll;
	            }
	            if (validDir[i] == Mover.Direct.MoveRight)
	            {
	                int roll = Random.Range(1, 101);
	                if(roll < 40)
	                    listDir += ":R-" + roll;
	            }
			}



	        // No roll was low enough, so one clear heading is chosen uniformly.
	        if (listDir == string.Empty)
	        {
	            int index = Random.Range(0, validDir.Count);
	            curr = validDir[index];
	        }
	        else
	        {
	            // The string starts with ':', so entries[0] is empty and the entries start at index 1.
	            string[] entries = listDir.Split(':');
	            // Picks the highest surviving roll; the strict > means a tie keeps the earlier
	            // entry. For example, validDir [Down, Left] with rolls 45 and 30 gives
	            // ":D-45:L-30" and entries ["", "D-45", "L-30"]. maxRoll is then 45 at index 1, so
	            // the result is MoveDown.
	            if (entries.Length >= 2)
	            {
	                int maxRoll = int.Parse(entries[1].Split('-')[1]);
	                int dirIndex = 1;
	                for (int i = 2; i < entries.Length; i++)
	                {
	                    if (int.Parse(entries[i].Split('-')[1]) > maxRoll)
	                    {
	                        maxRoll = int.Parse(entries[i].Split('-')[1]);
	                        dirIndex = i;
	                    }
	                }
	                switch (entries[dirIndex].Split('-')[0].Trim())
	                {
	                    case "U":
	                        curr = Mover.Direct.MoveUp;
	                        break;
	                    case "D":
	                        curr = Mover.Direct.MoveDown;
	                        break;
	                    case "L":
	                        curr = Mover.Direct.MoveLeft;
	                        break;
	                    case "R":
	                        curr = Mover.Direct.MoveRight;
	                        break;
	                }
	            }
	        }
		}
		

        return curr;
	}

	/// <summary>
	/// The candidates are the three headings other than currDir that CheckCurrDir finds clear. The
	/// reverse heading is included whenever it is clear.
	/// </summary>
	private void AddValidDir()
	{
		validDir.Clear();
		for (int i = 0; i < fourDir.Length; i++) 
		{
			if(fourDir[i] == currDir)
				continue;
				
			if(CheckCurrDir(ConvertDirToVector(fourDir[i])))
			{
				validDir.Add(fourDir[i]);
			}
		}
	}

	/// <summary>
	/// Returns true once more than 3 seconds of calls have built up, then restarts the count. It is
	/// called only while the current heading is clear, so time spent paused or blocked is not
	/// counted.
	/// </summary>
	private bool RandomChangeDir()
	{
		countTime += Time.deltaTime;
		if(countTime > 3f) 
		{ 
			countTime = 0f;
			return true; 
		}


		int roll = Random.Range(1, 101);
		if(roll < 1)
		{
			return true;
		}

		return false;
	}

	private Mover.Direct GetBackDir(Mover.Direct dir)
	{
		switch (dir) 
		{
			case Mover.Direct.MoveUp:
				return Mover.Direct.MoveDown;
			case Mover.Direct.MoveDown:
				return Mover.Direct.MoveUp;
			case Mover.Direct.MoveRight:
				return Mover.Direct.MoveLeft;
			case Mover.Direct.MoveLeft:
				return Mover.Direct.MoveRight;
			default:
				return Mover.Direct.MoveUp;
		}
	}

	/// <summary>
	/// Returns false when another object tagged Remote, Player or Phoenix lies on any of three
	/// parallel lines reaching 1.6 units ahead. One line starts at the center and the other two are
	/// offset 0.6 to each side across the heading.
	/// </summary>
	private bool CheckCurrDir(Vector2 dir) 
    {   
        Vector2 pos = this.transform.position;
        Vector2 pos1 = dir == Vector2.left || dir == Vector2.right
                            ? new Vector2(pos.x, pos.y + .6f)
                            : new Vector2(pos.x + .6f, pos.y);
        Vector2 pos2 = dir == Vector2.left || dir == Vector2.right
                            ? new Vector2(pos.x, pos.y - .6f)
                            : new Vector2(pos.x - .6f, pos.y);
        // Stretches the unit heading by 0.6; for example, Vector2.up becomes (0, 1.6).
        dir += new Vector2(dir.x * .6f, dir.y * .6f);
        Debug.DrawLine(pos + dir, pos, Color.red);
        Debug.DrawLine(pos1 + dir, pos1, Color.green);
        Debug.DrawLine(pos2 + dir, pos2, Color.green);
        
        // Each line runs from the far point back toward the tank and reports only its first hit.
        // So a collider with another tag nearer the far end hides anything behind it on that line.
        // Hits on this object itself are ignored.
        RaycastHit2D hitFront = Physics2D.Linecast(pos + dir, pos);
        RaycastHit2D headleft = Physics2D.Linecast(pos2 + dir, pos2);//headleft
        RaycastHit2D headRight = Physics2D.Linecast(pos1 + dir, pos1);//headRight

        if (hitFront.collider != null)
        {
            if (hitFront.collider.tag == "Remote" || hitFront.collider.tag == "Player" || hitFront.collider.tag == "Phoenix")
            {    
                if (hitFront.collider.gameObject != this.gameObject) 
                {
                    return false; 
                }
            }
        }

        if (headleft.collider != null)
        {
            if (headleft.collider.tag == "Remote" || headleft.collider.tag == "Player" || headleft.collider.tag == "Phoenix")
            {    
                if (headleft.collider.gameObject != this.gameObject) 
                {
                    return false; 
                }
            }
        }

        if (headRight.collider != null)
        {
            if (headRight.collider.tag == "Remote" || headRight.collider.tag == "Player" || headRight.collider.tag == "Phoenix")
            {    
                if (headRight.collider.gameObject != this.gameObject) 
                {
                    return false; 
                }
            }
        }

        return true;
    }

    private Vector2 ConvertDirToVector(Mover.Direct dir) {
        switch (dir) {
            case Mover.Direct.MoveUp:		return Vector2.up;
            case Mover.Direct.MoveDown:		return Vector2.down;
            case Mover.Direct.MoveRight:	return Vector2.right;
            case Mover.Direct.MoveLeft:		return Vector2.left;
        }
        return Vector2.up;
    }
}
