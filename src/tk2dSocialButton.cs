/*
 * Parameterless button handlers forwarding to static social and more-games openers.
 */
using UnityEngine;

public class tk2dSocialButton : MonoBehaviour
{
	public void Facebook()
	{
		FaceBookButton.OpenFacebook();
	}
	
	public void Twitter()
	{
		TwitterButton.OpenTwitter ();
	}

	public void Moregames()
	{
		MoreGameButton.OpenMoreGames(false, string.Empty);
	}

	/// <summary>
	/// Differs from Moregames only by passing true.
	/// </summary>
	public void PublisherPage()
	{
		MoreGameButton.OpenMoreGames(true, string.Empty);
	}
}
