/*
 * Holds three inspector-assigned Image references: back, ico and bikkuri.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakarabakoBounsButton : MonoBehaviour {

	public Image back;
	public Image ico;
	public Image bikkuri;

}
