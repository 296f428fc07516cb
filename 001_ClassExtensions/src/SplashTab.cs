using UnityEngine;

/// <summary>
/// The splash screen's tab menu, from which the player picks a lab set and chapter.
/// </summary>
public class SplashTab : MonoBehaviour
{
	public void showTabMenu()
	{
	}
}
