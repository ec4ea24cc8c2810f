/*
 * Holds the item drop and weapon lists behind a static instance; ResetValues restarts drops with
 * only the first original entry and empties the weapon list.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemSpawnList : MonoBehaviour {
    public List<GameObject> itemDropObject;
    public List<GameObject> orginalDropList;
    public List<GameObject> weaponList;
    public static ItemSpawnList instance;

    public void ResetValues() {
        itemDropObject = new List<GameObject>();
        itemDropObject.Add(orginalDropList[0]);
        weaponList.Clear();
    }

    void Awake() {

        instance = this;
    }
}
