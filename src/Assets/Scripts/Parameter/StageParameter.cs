/*
 * Stage table kept on a component, with one serializable StageParam per stage in list. Entries can
 * be read by array position or by id.
 */
using UnityEngine;

[System.Serializable]
public class StageParam
{
	public string       name;
    public string[]     viewName     = null;
    public string[]     description  = null;
	public int			id			 = 0;
    public int          modelId      = 0;
	public string       bgmName;
	public int[]		enableClothes = null;
    public bool[]       pieceInit    = null;
}

public class StageParameter : MonoBehaviour
{
    public static int       pieceCount  = 12;
    public StageParam[]     list        = null;

	public StageParam GetParam(int elem)
	{
		// An index outside the array returns null instead of throwing; with 5 entries, 5 or -1
		// logs a warning and yields null.
		if ((elem < 0) || (elem >= list.Length)){
			Debug.LogWarning(elem+" < 0 || "+elem+" >= "+list.Length);
			return null;
		}
		return list[elem];
	}
	
	public StageParam GetParamId(int id)
	{
		// Linear scan where the first matching id wins; no match returns null.
		for( int i = 0; i < list.Length; ++i ){
            if (list[i].id == id)
            {
				return list[i];
			}
		}
		
		return null;
	}
}
