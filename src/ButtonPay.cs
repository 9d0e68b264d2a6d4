/*
 * Holds scene references for a pay button's two backgrounds, two number backgrounds, number label
 * and time label.
 */
using UnityEngine;

public class ButtonPay : MonoBehaviour {

	public GameObject bgButton;
	public GameObject bgButton1;
	public GameObject bgNum;
	public GameObject bgNum1;
	public GameObject labelNum;
	public GameObject labelTime;
}
