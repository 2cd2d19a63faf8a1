/*
 * Forwards a click on a game object to its IButton component, if it has one.
 */
using UnityEngine;

public class Button
{
	public static void Click(GameObject go)
	{
		IButton b = go.GetComponent<IButton>();
		
		if (b != null)
		{
			b.Click();
		}
	}
}
