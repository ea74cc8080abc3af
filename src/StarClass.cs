/*
 * Rates a finished mission with one to three stars from its completion time and keeps the best
 * rating per level in player prefs. Callers set timeOfMissionCompleted and then call starMethod.
 * starMethod resets numberOfStars, picks a per-level method by scene name and leaves this run's
 * rating in numberOfStars. Each level method compares the time against two inclusive thresholds
 * and writes the rating only when the stored value is lower; level5's top branch also rewrites an
 * equal value.
 */
using UnityEngine;

public class StarClass : MonoBehaviour {

	public static int numberOfStars;
	public static int timeOfMissionCompleted = 0;

	public static void starMethod(){
		numberOfStars = 0;
		
		print ("Robin : " + Application.loadedLevelName + " Time : "+ timeOfMissionCompleted);
		// Scene names and method numbers differ: Level1 runs level1, but Level3 runs level2, and
		// so on up to Level11 running level10. There is no branch for Level2, so that scene leaves
		// numberOfStars at 0 and saves nothing.
		if(Application.loadedLevelName == "Level1"){
			level1();
			
		}
		else if(Application.loadedLevelName == "Level3"){
			level2();
			
		}
		else if(Application.loadedLevelName == "Level4"){
			level3();
			
		}
		else if(Application.loadedLevelName == "Level5"){
			level4();
			
		}
		
		else if(Application.loadedLevelName == "Level6"){
			level5();
			
		}
		else if(Application.loadedLevelName == "Level7"){
			level6();
			
		}
		else if(Application.loadedLevelName == "Level8"){
			level7();
			
		}
		else if(Application.loadedLevelName == "Level9"){
			level8();
			
		}
		else if(Application.loadedLevelName == "Level10"){
			level9();
			
		}
		else if(Application.loadedLevelName == "Level11"){
			level10();
			
		}
	}

	/// <summary>
	/// A missing key reads as 0, so the first completion always stores its rating. Example: a time
	/// of 130 fails the 128 test and passes the 138 test, giving 2 stars; a stored 3 stays, while a
	/// stored 0 or 1 is raised to 2.
	/// </summary>
	static void level1()
	{
		if(timeOfMissionCompleted <= 128){
			int temp1 = PlayerPrefs.GetInt("Level1Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level1Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 138){
			int temp1 = PlayerPrefs.GetInt("Level1Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level1Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level1Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level1Stars",1);
			numberOfStars = 1;
		}
	}

	/// <summary>
	/// Three stars at 103 or less, two at 118 or less; stored under Level2Stars.
	/// </summary>
	static void level2()
	{
		if(timeOfMissionCompleted <= 103){
			int temp1 = PlayerPrefs.GetInt("Level2Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level2Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 118){
			int temp1 = PlayerPrefs.GetInt("Level2Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level2Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level2Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level2Stars",1);
			numberOfStars = 1;
		}
	}
	
	/// <summary>
	/// Three stars at 113 or less, two at 133 or less.
	/// </summary>
	static void level3()
	{
		if(timeOfMissionCompleted <= 113){
			int temp1 = PlayerPrefs.GetInt("Level3Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level3Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 133){
			int temp1 = PlayerPrefs.GetInt("Level3Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level3Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level3Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level3Stars",1);
			numberOfStars = 1;
		}
	}
	
	/// <summary>
	/// Three stars at 93 or less, two at 108 or less.
	/// </summary>
	static void level4()
	{
		if(timeOfMissionCompleted <= 93){
			int temp1 = PlayerPrefs.GetInt("Level4Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level4Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 108){
			int temp1 = PlayerPrefs.GetInt("Level4Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level4Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level4Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level4Stars",1);
			numberOfStars = 1;
		}
	}

	/// <summary>
	/// Same thresholds as level4, stored under Level5Stars.
	/// </summary>
	static void level5()
	{
		if(timeOfMissionCompleted <= 93){
			int temp1 = PlayerPrefs.GetInt("Level5Stars");
			if(temp1<=3)
			PlayerPrefs.SetInt("Level5Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 108){
			int temp1 = PlayerPrefs.GetInt("Level5Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level5Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level5Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level5Stars",1);
			numberOfStars = 1;
		}
	}

	/// <summary>
	/// Three stars at 243 or less, two at 263 or less.
	/// </summary>
	static void level6()
	{
		if(timeOfMissionCompleted <= 243){
			int temp1 = PlayerPrefs.GetInt("Level6Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level6Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 263){
			int temp1 = PlayerPrefs.GetInt("Level6Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level6Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level6Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level6Stars",1);
			numberOfStars = 1;
		}
	}
	
	/// <summary>
	/// Three stars at 263 or less, two at 273 or less.
	/// </summary>
	static void level7()
	{
		if(timeOfMissionCompleted <= 263){
			int temp1 = PlayerPrefs.GetInt("Level7Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level7Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 273){
			int temp1 = PlayerPrefs.GetInt("Level7Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level7Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level7Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level7Stars",1);
			numberOfStars = 1;
		}
	}
	
	/// <summary>
	/// Same thresholds as level1, stored under Level8Stars.
	/// </summary>
	static void level8()
	{
		if(timeOfMissionCompleted <= 128){
			int temp1 = PlayerPrefs.GetInt("Level8Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level8Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 138){
			int temp1 = PlayerPrefs.GetInt("Level8Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level8Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level8Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level8Stars",1);
			numberOfStars = 1;
		}
	}
	
	/// <summary>
	/// Three stars at 73 or less, two at 83 or less.
	/// </summary>
	static void level9()
	{
		if(timeOfMissionCompleted <= 73){
			int temp1 = PlayerPrefs.GetInt("Level9Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level9Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 83){
			int temp1 = PlayerPrefs.GetInt("Level9Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level9Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level9Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level9Stars",1);
			numberOfStars = 1;
		}
	}
	
	/// <summary>
	/// Same thresholds as level7, stored under Level10Stars.
	/// </summary>
	static void level10()
	{
		if(timeOfMissionCompleted <= 263){
			int temp1 = PlayerPrefs.GetInt("Level10Stars");
			if(temp1<3)
			PlayerPrefs.SetInt("Level10Stars",3);
			numberOfStars = 3;
		}
		else if(timeOfMissionCompleted <= 273){
			int temp1 = PlayerPrefs.GetInt("Level10Stars");
			if(temp1<2)
			PlayerPrefs.SetInt("Level10Stars",2);
			numberOfStars = 2;
		}
		else{
			int temp1 = PlayerPrefs.GetInt("Level10Stars");
			if(temp1<1)
			PlayerPrefs.SetInt("Level10Stars",1);
			numberOfStars = 1;
		}
	}
}
