/*
 * Share buttons that hand off to the Facebook and Twitter openers.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ShareCtrl : MonoBehaviour
{
	public void ShowTF()
	{
		FaceBookButton.OpenFacebook();
	}
	public void ShowTw()
	{
		TwitterButton.OpenTwitter();
	}
}
