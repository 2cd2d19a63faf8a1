/*
 * Turns this object's sprite black when the object wakes.
 */
using UnityEngine;

public class Tint : MonoBehaviour
{
	protected void Awake()
	{
		GetComponent<SpriteRenderer>().color = Color.black;
	}
}
