/*
 * Keeps prefabs keyed by each prefab's name and spawns copies on request. Awake fills the
 * dictionary from the inspector list and sets the static main, so lookups work only after Awake
 * has run. Position overloads call the plain spawner, and the rotation overload calls the position
 * one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ContentAssistant : MonoBehaviour {

    public static ContentAssistant main;

    [Serializable]
    public struct ContentAssistantItem {
        public GameObject item;
        public string category;
    }
    public List<ContentAssistantItem> cItems;

    private Dictionary<string,GameObject> content = new Dictionary<string, GameObject>();
    private GameObject spawned;

    void Awake() {
        main = this;

        content.Clear();
        // go through cItems
        // fill out the dict with name as the key and the prefab as the value
        foreach (ContentAssistantItem value in cItems) {
            // Dictionary.Add throws on a repeated name, so two prefabs sharing a name stop Awake.
            content.Add(value.item.name, value.item);
        }
    }

    public T GetItem<T> (string key) where T : Component {
        // A key not in the dictionary throws KeyNotFoundException here.
        var item = Instantiate(content[key]);

        return item.GetComponent<T>();
    }

    public GameObject GetItem (string key) {
        var item = Instantiate(content[key]);

        return item;
    }

    public T GetItem<T> (string key, Vector3 position) where T : Component {
        spawned = GetItem(key);

        spawned.transform.position = position;

        return spawned.GetComponent<T>();
    }

    public GameObject GetItem (string key, Vector3 position) {
        spawned = GetItem(key);

        spawned.transform.position = position;

        return spawned;
    }

    public GameObject GetItem (string key, Vector3 position, Quaternion rotation) {
        spawned = GetItem(key, position);
        spawned.transform.rotation = rotation;
        return spawned;
    }
}
