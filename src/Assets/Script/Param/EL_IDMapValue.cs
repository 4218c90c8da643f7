/*
 * Turns an array of items that each report their own key into a dictionary for lookup by ID,
 * filtering the array once in the constructor.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// ParamManager用
/// </summary>

public interface EL_IDMapValue<T> {

	T GetID();

}


public class EL_IDMap<T_ID, T_VALUE> : Dictionary<T_ID, T_VALUE>
	where T_ID : System.IComparable
	where T_VALUE : EL_IDMapValue<T_ID> {

	readonly T_ID mInvalidID;

	public EL_IDMap(T_VALUE[] iArray, T_ID iInvalidID) {
		mInvalidID = iInvalidID;

		for(int i = 0; i < iArray.Length; i++) {
			T_ID id = iArray[i].GetID();
			if(id.CompareTo(mInvalidID) == 0) {
				Debug.LogError(string.Format("EL_IDMap<{0}> : invalid id [{1}] = {2}", typeof(T_VALUE), i, id));
				continue;
			}

			// On a duplicate key the first entry is kept, and later ones are logged and skipped.
			if(ContainsKey(id) == true) {
				Debug.LogError(string.Format("EL_IDMap<{0}> : overlap id [{1}] = {2}", typeof(T_VALUE), i, id));
				continue;
			}

			Add(id, iArray[i]);
		}
	}

	public T_VALUE Get(T_ID iID) {
		T_VALUE temp;
		// A missing key yields default (null for reference types) instead of throwing.
		if(TryGetValue(iID, out temp) == false) {
			temp = default(T_VALUE);
		}
		return temp;
	}

}
