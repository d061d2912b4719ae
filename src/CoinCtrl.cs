/*
 * Copies Main's coin count into the label every frame and commits the mesh.
 */
using UnityEngine;

public class CoinCtrl : MonoBehaviour 
{
	public tk2dTextMesh text;

	private void Start()
	{
		
	}

	private void Update()
	{
		text.text = Main.Sington().coins.ToString();
		text.Commit();
	}
}
