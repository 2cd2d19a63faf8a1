/*
 * Contract for buttons, which each implement two separate actions, Click and Clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IButton
{
	void Click();
    void Clicked();
}
