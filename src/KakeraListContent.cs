/*
 * Inspector-assigned parts of one pooled item row, copied out by ListKakeraContentMane.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakeraListContent : MonoBehaviour {

	public Image imageIcon;
	public Text textName;
	public Text textSetumei;
	public RectTransform imageIconRT;
}
