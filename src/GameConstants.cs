/*
 * Values that the menus, the levels and the Loading scene pass between scenes: the scene that Loading
 * opens next, and whether the player has just come back from a level.
 */
public class GameConstants
{
	public static string sceneToLoad;
	public static bool wasInGamePlay;
}
