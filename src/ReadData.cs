/*
 * Holds the item table set in the inspector and indexes it by sdkId in a dictionary that other
 * scripts read through the static ReadData.self.
 */
using UnityEngine;
using System.Collections.Generic;



[System.Serializable]
public class ThingItem
{
    public int sdkId;
    public int ItemId;
    public float Price;
    public int level;
    public string name;
}


public class ReadData : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so the table is reachable only after this component has woken.
    /// </summary>
    public static ReadData self;

	public ThingItem[] thingItem;
	public Dictionary<int,ThingItem> DicData = new Dictionary<int, ThingItem>();

	public void Awake() {
        self = this;
        Initdata ();
	}


	//初始化数据，按sdkId建立索引
	public void Initdata(){
		for (int i = 0; i < thingItem.Length; i++) {
            int sId = thingItem[i].sdkId;
            // Dictionary.Add throws ArgumentException if two entries share an sdkId, which stops
            // indexing at the duplicate.
            DicData.Add(sId, thingItem[i]);
		}


	}
}
