/*
 * At start, replaces this object's children with a copy of the prefab listed for the current
 * GM.Language, placed at the local origin.
 */
using System;
using System.Linq;
using UnityEngine;

public class Localizable : MonoBehaviour {
	
    public bool setDefaultScale;
    public LocalizedObject[] Objects;

	protected void Start () {
        // Destroy is deferred to the end of the frame, so childCount stays stable while this loop
        // runs.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        try
        {
            // If no entry matches the language, FirstOrDefault yields null and reading Object
            // throws; the catch then leaves the object with no child.
            GameObject g = Instantiate(Objects.FirstOrDefault(x => x.Language == GM.Language).Object);
            g.transform.SetParent(transform);
            g.transform.localPosition = Vector3.zero;
            if (setDefaultScale)
            {
                g.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        catch
        {
            
        }



	}
}
[System.Serializable]
public class LocalizedObject
{
    public GameLang Language;
    public GameObject Object;
}
