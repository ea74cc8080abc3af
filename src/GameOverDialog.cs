/*
 * Draws an immediate-mode GUI end-of-level dialog whose background, star row and buttons depend on
 * the outcome passed to Show. The class is not a component, so its owner must call Update and
 * OnGUI itself each frame, and OnGUI draws nothing until isShown is set. Show picks the background
 * texture and fills the three star slots through ShowStars, and OnGUI lays out the buttons,
 * PlayerPrefs values and stars, raising one event per button click. The constructor loads every
 * texture and skin from Resources, so the named assets must exist under a Resources folder.
 */
using UnityEngine;

public class GameOverDialog
{
    //contains button skins
    GUISkin button_restart;
    GUISkin button_mainmenu;
    GUISkin button_next;
	GUISkin Button_Restart_onpause;
	GUISkin leaderBoard;

	//dialog texture
	Texture2D dialog;
	Texture2D caption;
	Texture2D[] stars;
    Texture2D star;

	//display or hide
	public bool	isShown;


    public delegate void OnClickEvent();
	bool   isGameOverWithCrash;
	
    //draw buttons
    Rect rect;

    //texture
    Texture2D animation;
    float starTimer;
    float starsCounter;
    float starGained;
    float starGainedCounter;

    //event on Button_Restart button click
    public event OnClickEvent Button_Restart_OnClick;

    //event on Button_mainmenu button click
    public event OnClickEvent Button_MainMenu_OnClick;
    
    //event on Button_Next button click
    public event OnClickEvent Button_Next_OnClick;

    //audio while drawing star
    public event OnClickEvent Audio_Star;

    //event on Leader_board button click
    public event System.Action Leader_board;

    //event on submit_score button click
    public event OnClickEvent submit_score;
    int crash;
    bool isLevelComplete=false;
    //default constructor
    public GameOverDialog()
    {
		// Resources.Load with an as cast yields null for a missing asset, and these skins and the
		// dialog texture are dereferenced below and in OnGUI.
		dialog = Resources.Load("Game Over/gameover dialog", typeof(Texture2D)) as Texture2D;
        star = Resources.Load("Game Over/texture_star1", typeof(Texture2D)) as Texture2D;
        
        button_restart = Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin)) as GUISkin;
        button_mainmenu = Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin)) as GUISkin;
        button_next = Resources.Load("GUISkins/Game Play/Button_Next", typeof(GUISkin)) as GUISkin;
        Button_Restart_onpause = Resources.Load("GUISkins/Game Play/Button_Restart_onpause", typeof(GUISkin)) as GUISkin;
       
        
		leaderBoard = Resources.Load("GUISkins/Game Play/LeaderBoard", typeof(GUISkin)) as GUISkin;
		// Centres the dialog on screen using the default background's size through Utils.getX and
		// Utils.getY, raised by 20 and made 50 taller; Show swaps the texture later but this
		// rectangle is kept.
		rect = new Rect((Screen.width/2) - (Utils.getX (dialog.width)/2),(Screen.height/2) -(Utils.getY(dialog.height)/2)-20,
                        Utils.getX(dialog.width), Utils.getY(dialog.height)+50);
        button_next.label.fontSize=(int)(Utils.getX(38));
        stars = new Texture2D[3];
    }


	//display dialog
	public void Show(int crash,int stars)
    {


        Debug.Log("In GameComplete Dialog");
	
	    isShown = true;
		// Any other value, including 1, counts as no crash, which makes OnGUI draw the level label
		// and, below scene index 23, the next button.
		if(crash==0|| crash==2)//0 corrresponds to die,2 correspond to time up
			{
			isGameOverWithCrash = true;
        }
        else
        {
			isGameOverWithCrash = false;
		}
		starGained = stars;
		starGainedCounter = 3;
		
		if(crash==0)
		{
			dialog = Resources.Load("Game Over/gameover dialog", typeof(Texture2D)) as Texture2D;
		}
        else if(crash==1)
        {
			dialog = Resources.Load("Game Over/gamecomplete dialog", typeof(Texture2D)) as Texture2D;
            // Only this branch assigns isLevelComplete, so once a completed level has been shown
            // the flag stays true for later Show calls on the same instance, and OnGUI keeps
            // drawing the upper restart button.
            isLevelComplete = true;
		}
        else if(crash==2)
        {
			dialog = Resources.Load("Game Over/timeup dialog", typeof(Texture2D)) as Texture2D;
		}
     
        starTimer = Time.time;
        starsCounter = 3;
        // More than 3 stars overruns the three-slot array and throws; 0 or a negative count fills
        // every slot with the unearned star.
        ShowStars(stars);
	}
	
	//hide dialog
	public void Hide()
	{
		isShown = false;
	}
	


    //show stars
    void ShowStars(int st)
    {
        Debug.Log("Showing Stars");
        int i = 0;

        // Earned texture for the first st slots, unearned for the rest; for st = 2, slots 0 and 1
        // get texture_star1 and slot 2 gets texture_star2.
        for (; i < st; i++)
        {
            stars[i] = Resources.Load("Game Over/texture_star1", typeof(Texture2D)) as Texture2D;
        }
        for (; i < 3; i++)
        {
            stars[i] = Resources.Load("Game Over/texture_star2", typeof(Texture2D)) as Texture2D;
        }    }
 

    //update at each frame
    public void Update()
    {
        if (!isGameOverWithCrash)
        {
                if (Time.time - starTimer >= 0.5f && starsCounter < 2)
                {
                    starTimer = Time.time;
                    starsCounter++;

                    if (starGainedCounter < starGained)
                    {
                        Audio_Star();
                    }
                    starGainedCounter++;

            }
        }
    }



    //draw dialog
    public void OnGUI()
	{
		if(isShown)
		{
            GUI.DrawTexture(rect, dialog);
           
            //draw buttons
            float pos = Utils.getX(300);
            
            if (!isGameOverWithCrash)
            {
                for (int i = 0; i < 3; i++)
                {
                    pos = pos + Utils.getX(70);
                }
                pos = Utils.getX(300);
                for (int i = 0; i < 3; i++)
                {
                    if (i <= starsCounter)
                    {
                        pos = pos + Utils.getX(70);
                    }
                }
                // GUI.skin stays in effect for the following GUI calls in this pass, so each
                // button and label takes the skin set most recently before it.
                GUI.skin = button_next;
                button_next.label.fontSize = (int)(Utils.getX(27));
                GUI.Label(new Rect(Utils.getX(320),rect.y+Utils.getY(35),Utils.getX(50),Utils.getY(197)),(Application.loadedLevel-3)+"");
            }

        

            GUI.skin = button_mainmenu;
            
            if (GUI.Button(new Rect(Utils.getX(197), Utils.getY(320), Utils.getX(button_mainmenu.button.active.background.width) , Utils.getY(button_mainmenu.button.active.background.height)), ""))
            {
                // The click events are invoked without a null check, so each one, Leader_board
                // included, needs a subscriber before its button can be clicked.
                Button_MainMenu_OnClick();
            }

            // Horizontal anchor for the restart button: Utils.getX of 490 after a crash or
            // time-up, 335 after a win while the next button is drawn, and 485 when the scene
            // index is 23 or more and there is no next button.
            float x = 490;
         	if (isGameOverWithCrash)
            {
                x = Utils.getX(490);
            }
			else
            {
                x = Utils.getX(335);
                if (Application.loadedLevel < 23)
                {
                    GUI.skin = button_next;
                    if (GUI.Button(new Rect(Utils.getX(472), Utils.getY(320), Utils.getX(button_next.button.active.background.width), Utils.getY(button_next.button.active.background.height)), ""))
                    {
                        Button_Next_OnClick();
                    }
            	}
                else
                {
                    x = Utils.getX(485);
                }
            }
            if(isLevelComplete)
            {
                   GUI.skin = Button_Restart_onpause;
                   // For completed levels the restart button uses the on-pause skin and sits
                   // higher, at y 150, instead of beside the menu button at y 320.
                   if (GUI.Button(new Rect(x+ Utils.getX(-0.1f), Utils.getY(150), Utils.getX(Button_Restart_onpause.button.active.background.width), Utils.getY(Button_Restart_onpause.button.active.background.height)), ""))
                   {
                        Button_Restart_OnClick();
                    }
                 
            }
            if (!isLevelComplete)
            {
                GUI.skin = button_restart;
                if (GUI.Button(new Rect(x -Utils.getX (17), Utils.getY(320),Utils.getX (button_restart.button.active.background.width), Utils.getY(button_restart.button.active.background.height)), ""))
                {
                    Button_Restart_OnClick();
                }
            }

            button_restart.label.fontSize =(int)(Utils.getY(25));
            // Values come from PlayerPrefs keys built from a prefix and the loaded scene index
            // minus 4; a missing integer key shows 0.
            GUI.Label(new Rect(Utils.getX(300), Utils.getY(190), Utils.getX(200), Utils.getY(100)),PlayerPrefs.GetInt("cash_level"+((Application.loadedLevel)-4))+"");
            GUI.Label(new Rect(Utils.getX(380), Utils.getY(240), Utils.getY(200), Utils.getY(100)), PlayerPrefs.GetInt("coins_level" + ((Application.loadedLevel)-4))+"");
		    GUI.DrawTexture(new Rect(Utils.getX(170), Utils.getY(320), Utils.getX(100), Utils.getY(100)), stars[0]);
            GUI.DrawTexture(new Rect(Utils.getX(200), Utils.getY(320), Utils.getX(100), Utils.getY(100)), stars[1]);
            GUI.DrawTexture(new Rect(Utils.getX(220), Utils.getY(320), Utils.getX(100), Utils.getY(100)), stars[2]);
            Debug.Log("displaying stars");
            GUI.Label(new Rect(Utils.getX(420), Utils.getY(190), Utils.getX(200), Utils.getY(100)),PlayerPrefs.GetString("time"));
            GUI.skin = leaderBoard;
			if(GUI.Button(new Rect(Utils.getX(330), Utils.getY(240), Utils.getX(leaderBoard.button.active.background.width), Utils.getY(leaderBoard.button.active.background.height)), ""))
			{
				Leader_board ();
			}
            
        }
	}
}
