/*
 * Runs a beginner tutorial every frame until two goals hold: floor 5 reached, which unlocks bottom
 * buttons 3 and 4, and soldier 0 at level 1 or more. func picks one speech bubble step (welcome,
 * hero level up, get soldier) from game state. When both goals hold, or resetTimes is nonzero, it
 * enables both buttons and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {

	public RectTransform objRT;
	public Text objText;
	public Vector3 gamePos;
	public Camera gameCamera;
	public RectTransform mainUIRT;
	public MainGame mainC;
	public EnemyFloorManager enemyFloorMana;
	public ScreenGALBETIA screenGALBETIA;
	public int mode = -1;

	void Awake () {
	
	}
	
	void Start () {
	
	}

	public void func(){
		int doneCount = 0;

		if (mainC.mainParaMana.resetTimes != 0) {
			mainC.mainUIC.bottomButton3.interactable = true;
			mainC.mainUIC.bottomButton4.interactable = true;
			Destroy(gameObject);
			return;
		}

		if (enemyFloorMana.activeFloorMax < 5) {
			mainC.mainUIC.bottomButton3.interactable = false;
			mainC.mainUIC.bottomButton4.interactable = false;
		} else {
			mainC.mainUIC.bottomButton4.interactable = true;
			mainC.mainUIC.bottomButton3.interactable = true;
			doneCount++;
		}

		// mode records the shown step so text and size change only when the step changes.
		if (enemyFloorMana.activeFloorMax == 1) {
			//ようこそ
			if(mode != 1){
				mode = 1;
				objText.text = L.g("[0]へようこそ！").Replace("[0]", " " + L.g("勇者の塔") + " ");
				objRT.sizeDelta = new Vector2(380f, 170f);
			}
			Vector3 worldPos = new Vector3(135f, 130f, 0f);
			// The welcome bubble follows the world point through the camera every frame.
			objRT.position = gameCamera.WorldToScreenPoint(worldPos);
		} else if (mainC.parameMane.getHeroLvUpStat().lv == 1) {
			//勇者レベルアップ
			if(mode != 2){
				mode = 2;
				objText.text = L.g("勇者をレベルアップしよう！");
				objRT.sizeDelta = new Vector2(340f, 90f);
				Vector3 scale = mainUIRT.localScale;
				// Position scales with the UI: marginW 20 and scale 0.5 give x = (20 + 240) * 0.5
				// = 130, y = 55.
				objRT.position = new Vector3(screenGALBETIA.marginW + 240f, 110f, 0f) * scale.x;
			}
		} else if (mainC.parameMane.getMyLvUpStat(0).lv == 0 && mainC.mainParaMana.coinIsUP(15d)) {
			//兵士獲得
			if(mode != 3){
				mode = 3;
				objText.text = L.g("兵士を獲得しよう！");
				objRT.sizeDelta = new Vector2(310f, 90f);
				Vector3 scale = mainUIRT.localScale;
				objRT.position = new Vector3(screenGALBETIA.marginW + 400f, 110f, 0f) * scale.x;
			}
		} else if (mainC.parameMane.getMyLvUpStat(0).lv >= 1) {
			// -9999 moves the bubble off screen.
			objRT.position = new Vector3(-9999f, 110f, 0f);
			doneCount++;
		} else {
			objRT.position = new Vector3(-9999f, 110f, 0f);
			// The bubble is placed again when its condition comes back.
			mode = 0;
		}

		if (doneCount == 2) {
			mainC.mainUIC.bottomButton3.interactable = true;
			mainC.mainUIC.bottomButton4.interactable = true;
			Destroy(gameObject);
		}
	}

	void Update () {
		func();
	}
}
