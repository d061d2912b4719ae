/*
 * Shows a row of kill icons 1.2 units apart. The row slides left as it grows, and each icon fades
 * until it is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarKillInfoCtrl : MonoBehaviour {

	public  List<tk2dSprite> infos;
	public  GameObject image;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(infos.Count == 0)
		{
			transform.localPosition = new Vector3(0,transform.localPosition.y,transform.localPosition.z);
		}
		else
		{
			// The target x is -0.6 * (count - 1), which keeps the row centered. For example, 3
			// icons give -1.2.
			transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3(-0.6f*infos.Count + 0.6f,transform.localPosition.y,transform.localPosition.z),3 * Time.deltaTime);
			for (int i = 0; i < infos.Count; i++) {
				infos[i].transform.localPosition = new Vector3(i* 1.2f,0,0);
				// Alpha falls slowly, at 0.05 per second, while above 0.9, then at 1 per second.
				if(infos[i].color.a > 0.9f)
				{
					infos[i].color = new Color(1,1,1,infos[i].color.a -0.05f * Time.deltaTime);
				}
				else
				{
					infos[i].color = new Color(1,1,1,infos[i].color.a -1 * Time.deltaTime);
				}
				// At most one icon is removed per frame. The row then shifts right by 1.2 and the
				// positions are recomputed.
				if(infos[i].color.a <=0)
				{
					Object.Destroy(infos[i].gameObject);
					infos.RemoveAt(0);
					transform.Translate(1.2f,0,0);
					FreashPosition();
					break;
				}
			}
		}
	}
	
	private void FreashPosition()
	{
		for (int i = 0; i < infos.Count; i++) {
			infos[i].transform.localPosition = new Vector3(i* 1.2f,0,0);
		}
	}
	
	public void AddKillInfo(string tname)
	{
		GameObject temp = Object.Instantiate(image) as GameObject;
		temp.transform.parent = transform;
		temp.GetComponent<tk2dSprite>().SetSprite(tname);
		infos.Add(temp.GetComponent<tk2dSprite>());
		
	}
}
