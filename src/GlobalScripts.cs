// Mode flags shared between scenes.
public class GlobalScripts
{
	public static bool modeSelection;
	public static bool isFreeMode;
}
