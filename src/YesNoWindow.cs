/*
 * Reusable confirmation dialog: setStart fills the four texts, stores the callbacks and shows the
 * window; either button runs its callback if one is set and then hides the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class YesNoWindow : MonoBehaviour {

    public Text titleText;
    public Text setumeiText;
    public Text noText;
    public Text yesText;
    public delegate void yesFunc();
    public delegate void noFunc();
    public yesFunc yes;
    public noFunc no;

    public void setStart(string titleStr, string setimeiStr, string yesStr, string noStr,yesFunc yes, noFunc no = null)
    {
        titleText.text = titleStr;
        setumeiText.text = setimeiStr;
        yesText.text = yesStr;
        noText.text = noStr;
        this.yes = yes;
        // A null no replaces any callback left from an earlier call, so a stale handler cannot
        // fire.
        this.no = no;
        this.gameObject.SetActive(true);
    }

    public void onYesFunc()
    {
        if (yes != null)
        {
            yes();
        }
        this.gameObject.SetActive(false);
    }
    public void onNoFunc()
    {
        if (no != null)
        {
            no();
        }
        this.gameObject.SetActive(false);
    }

}
