/*
 * Holds the slot panel and reel-line settings from the Inspector and turns them into a weighted
 * random draw of the next panel kind. Awake must run first: it fills the static weight table
 * (perList) from the first reel line plus four MISS entries, totals the weights into successMaxPer
 * and stores the table sorted ascending in sortedList. The static GetNextPanel then draws from
 * that shared state, adjusting each weight by the current game state. GetActionObject and
 * GetPanelParam are plain lookups into the serialized arrays.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SlotPanel
{
	public string		name;
	public SLOT_KIND	kind;
	/// <summary>
	/// Base weight of this kind in GetNextPanel; a weight that ends up 0 there never wins the
	/// weighted loop, since a positive value is required.
	/// </summary>
	public int			successPer	= 0;	
	
	public ACTION_KIND	actionKind;
}

[System.Serializable]
public class SlotLineParam
{
	/// <summary>
	/// Each kind is cast to int and used as an index into SlotParameter.panels; only lines[0] is
	/// ever read.
	/// </summary>
	public SLOT_KIND[]	kinds		= null;
}

public class SlotParameter : MonoBehaviour
{
    public int stockMax = 8;

    public SlotPanel[]      panels      = null;
    public GameObject[]     actionList  = null;
    public SlotLineParam[]  lines       = null;


    /// <summary>
    /// These statics are shared by every instance and are filled by Awake, so GetNextPanel depends
    /// on an Awake having run.
    /// </summary>
    static float successMaxPer = 0f;
    static int lineLength = 0;
    public static int LineLength { get { return lineLength; } }

    static Dictionary<SLOT_KIND, int> perList = new Dictionary<SLOT_KIND, int>();
    static List<KeyValuePair<SLOT_KIND, int>> sortedList = new List<KeyValuePair<SLOT_KIND, int>>();

	public static SlotParameter Instance
	{
		get
		{
	        return ParamManager.GetSlotParameter();
        }
    }

	void Awake()
	{
        perList.Clear();

        // A kind that repeats in the line makes Dictionary.Add throw on the duplicate key; the
        // catch skips it, so the first weight stays.
        for (int i = 0; i < lines[0].kinds.Length; i++)
        {
            int elem = (int)lines[0].kinds[i];
            try
            {
                perList.Add(panels[elem].kind, panels[elem].successPer);
            }
            catch
            {
                if (!Property.release)
                {
                    Debug.Log("//------//");
                    Debug.Log(panels[elem].kind + " / " + panels[elem].successPer);
                    Debug.Log("//------//");
                }
            }
        }

		// The four MISS entries take the weights of panels 0 to 3, which ResetSuccessPer adds to
		// the total as well.
		perList.Add(SLOT_KIND.MISS_0, panels[0].successPer);
		perList.Add(SLOT_KIND.MISS_1, panels[1].successPer);
		perList.Add(SLOT_KIND.MISS_2, panels[2].successPer);
		perList.Add(SLOT_KIND.MISS_3, panels[3].successPer);

        ResetSuccessPer();
        
        // The sort is descending and Reverse makes it ascending, e.g. weights 50, 10, 30 end as
        // 10, 30, 50, so the smallest weights are tested first.
        sortedList = sortByValue(perList);
        sortedList.Reverse();

		lineLength = 0;
		if( lines != null && lines.Length > 0 ){
			if( lines[0].kinds != null && lines[0].kinds.Length > 0 ){			
				lineLength = lines[0].kinds.Length;
			}
		}
	}

	void Update(){}

    void ResetSuccessPer()
    {
        float per = 0f;
        float get = 0f;
        for (int i = 0; i < lines[0].kinds.Length; i++)
        {
            if (System.Array.IndexOf(lines[0].kinds, lines[0].kinds[i]) != i) continue;   // once a kind, as perList holds it
            int elem = (int)lines[0].kinds[i];
            get = panels[elem].successPer;
            per += get;
            if (!Property.release) Debug.Log(panels[elem].name + " : " + get);
        }
        per += panels[0].successPer;
        per += panels[1].successPer;
        per += panels[2].successPer;
        per += panels[3].successPer;
        successMaxPer = per;
    }
	

	public GameObject GetActionObject( ACTION_KIND kind )
	{
		// The enum range check comes first, then the array bounds, so any out-of-range kind
		// returns null rather than throwing.
		if( kind < ACTION_KIND.NONE || kind >= ACTION_KIND.MAX ){
			return null;
		}
		
		if( (int)kind < 0 || (int)kind >= actionList.Length ){
			return null;
		}
		
		return actionList[(int)kind];
	}

	public SlotPanel GetPanelParam( SLOT_KIND kind )
	{
		// Returns the first panel with a matching kind, or null when none matches.
		foreach( SlotPanel item in panels ){
			if( item.kind == kind ){
				return item;
			}
		}
		return null;
	}
	
	public static SLOT_KIND GetNextPanel()
	{
        // value falls in [0, successMaxPer) and is consumed by base weights, entry by entry, in
        // ascending order.
        float value = UnityEngine.Random.Range(0f, successMaxPer);

        for (int i = 0; i < sortedList.Count; ++i){
            int per = sortedList[i].Value;
            float review = per;
            float level = KumaLvState.getKumaLv();

            switch (sortedList[i].Key)
            {
                // Coin kinds scale by 1 plus their bonus ratio, e.g. weight 20 with ratio 0.5
                // gives 30.
                case SLOT_KIND.BIG: review *= (1f + SweetsState.getBonusRatio(SweetsState.BONUS.BIG_COIN));
                    break;
                case SLOT_KIND.LONG: review *= (1f + SweetsState.getBonusRatio(SweetsState.BONUS.LONG_COIN));
                    break;
                case SLOT_KIND.WALL: review *= (1f + SweetsState.getBonusRatio(SweetsState.BONUS.WALL_COIN));
                    if (GameStateManager.IsFever(false)) review = 0f;
                    break;
                case SLOT_KIND.FOOD: review *= (1f + SweetsState.getBonusRatio(SweetsState.BONUS.FOOD_RATE));
                    if (GameStateManager.IsFever(false)) review = 0f;
                    break;
                case SLOT_KIND.PIECE:
                    // PIECE is divided by four times the piece stage (stage 2 gives weight / 8)
                    // and is zeroed when the stages differ or no stage follows the current one.
                    float lb = 4f * PieceState.CurrentStage;
                    if (lb > 0f) review /= lb;
                    if( Data.GetCurrentStage() != PieceState.CurrentStage )
                    {
                        review = 0f;
                    }
                    else if (Data.GetCurrentStage() + 1 >= ParamManager.GetStageParameter().list.Length)
                    {
                        review = 0f;
                    }
                    break;
                // During fever FEVER keeps its weight; otherwise it is zeroed if fever coin first
                // is set, the hungry full flag is not set, or a spawned coin is tagged coinFever.
                case SLOT_KIND.FEVER:
                    if (GameStateManager.IsFever(true))
                    {
                    }
                    else if (GameStateManager.IsFeverCoinFirst())
                    {
                        review = 0f;
                    }
                    else if (!HungryState.getFullFlag()){
                        review = 0f;
                    }
                    else
                    {
                        Dictionary<int, GameObject> coins = SpawnedObjectManager.getCoinList();
                        if (coins.Count > 0)
                        {
                            foreach (GameObject val in coins.Values)
                            {
                                if (val.tag == "coinFever")
                                {
                                    review = 0f;
                                    break;
                                }
                            }
                        }                    
                    }
                    break;
            }

            // The adjusted weight is truncated to int, so an adjusted value below 1 cannot win.
            per = (int)review;
            if (per > 0 && per > value)
                return sortedList[i].Key;
            // Base weight, not the adjusted one, is subtracted: with value 25 and entries 10 then
            // 30, the first fails and value drops to 15, then 30 wins; had the 30 been zeroed,
            // value would drop to -15 and the next positive entry would win.
            value -= sortedList[i].Value;
        }

        // The int overload of Random.Range excludes its upper bound, so LONG itself is never
        // returned here.
        return (SLOT_KIND)UnityEngine.Random.Range((int)SLOT_KIND.CHERRY, (int)SLOT_KIND.LONG);
    }

    private static List<KeyValuePair<SLOT_KIND, int>> sortByValue(Dictionary<SLOT_KIND, int> dict)
    {
        List<KeyValuePair<SLOT_KIND, int>> ls = new List<KeyValuePair<SLOT_KIND, int>>(dict);
        ls.Sort(Compare);
        return ls;
    }

    private static int Compare(KeyValuePair<SLOT_KIND, int> key1, KeyValuePair<SLOT_KIND, int> key2)
    {
        // Subtracting the first value from the second sorts larger weights first.
        return key2.Value - key1.Value;
    }
}
