/*
 * Shows the tally at the end of a stage. Setup stores the kill count for each of the four tank
 * rows, the scores and whether the stage was won. Enabling the panel starts ShowResult, which
 * waits half a second, shows Next for a win or Menu and Replay for a loss, and starts counting the
 * first row. Each row ticks every 0.1 s through InvokeRepeating and, once done, starts the next
 * row through SwitchCount, with countIndex holding the current row. The fourth row also fills in
 * the total kills, the total score and the high score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using torreNo;

public class PanelEndGame : MonoBehaviour {
    public PanelSelectMap panelSelectMap;
    public Text Point1,Num1,Point2,Num2,Point3,Num3,Point4,Num4,Total,score, txtHighScore;
    private int pointTank1, pointTank2, pointTank3, pointTank4;
    public Text totalPointX;
    private int count1, count2, count3, count4,totalScore,highScore;
    public GameObject btnReplay, btnMenu, btnNext;
    public GameObject bgInGame;
    private bool isWin;
    public Text txtTitleState;
    int countIndex = 1;
    void OnEnable()
    {
        StartCoroutine(ShowResult());
    }

	/// <summary>
	/// This must run before the 0.5 s wait in ShowResult ends, because that wait is when isWin and
	/// the counts are read. ResetVariable runs first because it zeroes the same fields that are set
	/// just below.
	/// </summary>
	public void Setup(bool isWin,int count1,int count2,int count3,int count4, int totalScore, int highScore)
    {
        ResetVariable();
        this.count1 = count1;
        this.count2 = count2;
        this.count3 = count3;
        this.count4 = count4;
        this.totalScore = totalScore;
        this.highScore = highScore;
        this.isWin = isWin;
        bgInGame.SetActive(false);
        // The title shows the current map number taken from GameController.
        txtTitleState.text = string.Empty + GameController.Instance.CurrentMap;
    }

    void ResetVariable()
    {
        pointTank1 = pointTank2 = pointTank3 = pointTank4 = 0;
        count1 = count2 = count3 = count4 = totalScore =highScore= 0;
        // Every counter text starts at 0, while the total score line starts blank.
        Point1.text = txtHighScore.text= score.text= Total.text = Num4.text = Num3.text = Num2.text = Num1.text = Point4.text = Point3.text = Point2.text = string.Empty+0;
        totalPointX.text = string.Empty;
        countIndex = 1;
        btnMenu.SetActive(false);
        btnNext.SetActive(false);
        btnReplay.SetActive(false);
    }

    public void OnRePlay()
    {
        GameController.Instance.Restart();
        // Setup hid the in-game background, so replaying shows it again; OnNext does the same.
        bgInGame.SetActive(true);
        SoundController.Instance.Click();
    }

    public void OnMenu()
    {
        GameController.Instance.Prepare();
        SoundController.Instance.Click();
    }

    public void OnNext()
    {
        GameController.Instance.NextGame();
        bgInGame.SetActive(true);
        SoundController.Instance.Click();
    }

    IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(0.5f);
        // ResetVariable has set countIndex back to 1, so counting always starts with the first
        // tank row.
        SwitchCount(countIndex);
        if(isWin)
        {
            btnNext.SetActive(true);
            btnMenu.SetActive(false);
            btnReplay.SetActive(false);
        }
        else
        {
            btnNext.SetActive(false);
            btnMenu.SetActive(true);
            btnReplay.SetActive(true);
        }
    }

    /// <summary>
    /// Only indexes 1 to 4 start a row; any other index matches no case and starts nothing.
    /// </summary>
    void SwitchCount(int index)
    {
        switch(index)
        {
            case 1:InvokeRepeating("CountPointTank1",0,0.1f); break;
            case 2:InvokeRepeating("CountPointTank2", 0, 0.1f); break;
            case 3:InvokeRepeating("CountPointTank3", 0, 0.1f); break;
            case 4:InvokeRepeating("CountPointTank4", 0, 0.1f); break;
        }
    }

	void CountPointTank1()
    {
        // Each tick shows the running value and then adds 100, until the value reaches count1
        // times 100. With count1 = 2 the ticks show 0, then 100, and on the third tick the value
        // is 200, so the final 2 and 200 are shown and row two starts. With count1 = 0 the first
        // tick finishes the row at once.
        if (pointTank1>= count1*100)
        {
            CancelInvoke("CountPointTank1");
            Num1.text = string.Empty + count1;
            Point1.text = string.Empty + count1*100;
            // Pre-increment moves countIndex to the next row before that row is started.
            SwitchCount(++countIndex);
        }
        else
        {
            Point1.text = string.Empty + pointTank1;
            
        }
        // This also runs on the finishing tick, so the hit sound plays one last time as each row
        // ends.
        pointTank1+=100;
        SoundController.Instance.PlaySteelHit();
    }

    void CountPointTank2()
    {
        // Rows two to four still step by 100, but each kill is worth 200, 300 or 400, so one kill
        // takes two, three or four ticks to count.
        if (pointTank2 >= count2 * 200)
        {
            CancelInvoke("CountPointTank2");
            Num2.text = string.Empty + count2;
            Point2.text = string.Empty + count2 * 200;
            SwitchCount(++countIndex);
        }
        else
        {
            Point2.text = string.Empty + pointTank2;
        }
        pointTank2 += 100;
        SoundController.Instance.PlaySteelHit();
    }

    void CountPointTank3()
    {
        if (pointTank3 >= count3 * 300)
        {
            CancelInvoke("CountPointTank3");
            Num3.text = string.Empty + count3;
            Point3.text = string.Empty + count3 * 300;
            SwitchCount(++countIndex);
        }
        else
        {
            Point3.text = string.Empty + pointTank3;
        }
        pointTank3 += 100;
        SoundController.Instance.PlaySteelHit();
    }

    void CountPointTank4()
    {
        if (pointTank4 >= count4 * 400)
        {
            CancelInvoke("CountPointTank4");
            Num4.text = string.Empty + count4;
            Point4.text = string.Empty + count4 * 400;
            // On the last row, besides its own values, the panel shows the summed kill count, the
            // total score and the high score, and no further row is started.
            Total.text = string.Empty + (count1 + count2 + count3 + count4);
            totalPointX.text = string.Empty + totalScore;
            score.text = string.Empty + totalScore;
            txtHighScore.text = string.Empty + highScore;

        }
        else
        {
            Point4.text = string.Empty + pointTank4;
        }
        pointTank4 += 100;
        SoundController.Instance.PlaySteelHit();
    }

}
