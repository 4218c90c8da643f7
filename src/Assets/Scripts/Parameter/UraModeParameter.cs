/*
 * Inspector data: a single unlock level plus a list of per-entry unlock levels and dance speeds.
 */
using UnityEngine;

[System.Serializable]
public class UraModedParam
{
	public int unlockLevel;

	public float danceSpeed;
}

public class UraModeParameter : MonoBehaviour
{
    public	int              unlockLevel = 0;
   
	public	UraModedParam[]  uraModeList = null;
	
}
