/*
 * Fills a scroll list with ten items built from itemPrefabList and wires every button inside each
 * item to report pointer events to onButtonPressDelegate on this component, which logs taps and
 * releases for the item that was hit.
 */
using UnityEngine;
public class CollectionListController : MonoBehaviour
{

	public UIScrollList list;
	public GameObject itemPrefab;
	public GameObject[] itemPrefabList;
	// Use this for initialization

	void Awake(){
	}
	void Start(){
		// Indexes itemPrefabList by 0 to 9, so the inspector array needs at least ten entries;
		// each item's text is its index as a string.
		for(int i=0;i<10;++i){
			
			UIListItem listItem = (UIListItem)list.CreateItem(itemPrefabList[i],i.ToString());
			
			if(listItem){
				UIListItemContainer container	= listItem.GetComponentInChildren(typeof(UIListItemContainer))as UIListItemContainer;
				
				if(container){
					UIButton[] buttons = container.GetComponentsInChildren<UIButton>();
					Debug.Log(i +"buttons" +buttons);
					
					if(buttons != null){
						foreach(UIButton button in buttons){
							
							// Each button sends raw pointer events to onButtonPressDelegate and
							// names this component as the script whose onPress00 method it
							// invokes.
							button.SetInputDelegate(this.onButtonPressDelegate);
							button.scriptWithMethodToInvoke = this;
							button.methodToInvoke = "onPress00";
							Debug.Log("LIST "+button.scriptWithMethodToInvoke + " "+   button.methodToInvoke);
						}
					}
					
				}
				
			}
		}
	}
	
	
	void onButtonPressDelegate(ref POINTER_INFO ptr){
		switch (ptr.evt){
		case POINTER_INFO.INPUT_EVENT.TAP:
			Debug.Log("TAP" + ptr.hitInfo + " >" + ptr.isTap + "  > "+ptr.targetObj +"> "+ptr.devicePos);
			// When the hit object is not a UIListItem the cast yields null, so the tap is only
			// logged.
			UIListItem item = (ptr.targetObj as UIListItem);
			if(item){
				int id = item.GetInstanceID();
				Debug.Log("ID "+id);
				
				UIButton[] buttons =item.GetComponentsInChildren<UIButton>();
				if(buttons != null){
					foreach(UIButton button in buttons){
						
						Debug.Log("BT " + button.IsInvoking());
					}
				}
			}
			break;
		case POINTER_INFO.INPUT_EVENT.DRAG:
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE:
			Debug.Log("REL" + ptr.hitInfo + " >" + ptr.isTap + "  > "+ptr.targetObj);
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			break;
		
		default:
			break;
    }
}
	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
