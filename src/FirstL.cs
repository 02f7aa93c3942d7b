/*
 * Fills texts from the keys in ls through L.g, fills text from key l with one of three L lookups
 * chosen by mode, then disables itself so this runs once.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstL : MonoBehaviour {

	public Text text;


	public int mode;//基本　0  自分1　アイテムレア度2

    public Text[] texts;
    public string[] ls;

    public string l = "";

	// Use this for initialization
	void Start () {

        if (ls != null)
        {
            int textNum = texts.Length;
            // ls needs at least as many entries as texts has.
            for (int i = 0; i < textNum; i++)
            {
                texts[i].text = L.g(ls[i]);
            }
        }

		if(l != "")
		{
			if(mode == 0)
			{
				text.text = L.g(l);
			}else if(mode == 1){
				text.text = L.g_my(l);
			}else{
				text.text = L.g_item(l);
			}
		}

		this.enabled = false;
	}
	
}
