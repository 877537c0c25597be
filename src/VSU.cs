/*
 * Groups scene objects under one anatomy system so they can be shown, hidden, searched by child
 * name or cleared together.
 */
using UnityEngine;
using System.Collections.Generic;

public class VSU{
	private AnatomySharedData.TYPE_SYSTEM system;
	private List<GameObject> listGameObjects;

	public VSU (AnatomySharedData.TYPE_SYSTEM _system){
		system = _system;
		listGameObjects = new List<GameObject>();
	}

	public AnatomySharedData.TYPE_SYSTEM System{
		get{ return system;}
		set{ system = value;}
	}

	public List<GameObject> ListGameObjects{
		get{ return listGameObjects;}
	}

	public void addGameObjectToList(GameObject go){
		listGameObjects.Add(go);
	}
	
	public void cleanObjects(){
		if(listGameObjects != null){
			foreach (var _go in listGameObjects){
				foreach(Transform child in _go.transform){
					try {
                    // Each direct child's owner is deselected before it is cleaned. Any exception,
                    // such as from a child without MBU_ident, is ignored so the remaining children
                    // are still processed.
                    child.GetComponent <MBU_ident>().MBU_owner.deselectedGO();
                    child.GetComponent <MBU_ident>().MBU_owner.cleanGO();
					} catch(global::System.Exception){
					}
				}
				_go.SetActive(false);
			}
		}
        // The deactivated objects are dropped by swapping in a new empty list.
        listGameObjects = new List<GameObject>();
	}

	public void enableObjects(bool enable){
		if(listGameObjects != null){
			foreach (var _go in listGameObjects){
				_go.SetActive(enable);
			}
		}
	}

	public GameObject findObjInList(string name){
		if(listGameObjects != null){
			foreach (var _go in listGameObjects){
                // Searches only direct children, object by object in list order, and returns the
                // first exact, case-sensitive name match, or null.
                for (int i = 0; i < _go.transform.childCount; i++)
                {
                    GameObject child = _go.transform.GetChild(i).gameObject;

				    if(child.name.Equals(name))
						return child;
				}
			}
		}
		return null;
	}
}
