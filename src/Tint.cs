using UnityEngine;

public class Tint : MonoBehaviour
{
	protected void Awake()
	{
		GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 1f);
	}
}
