/*
 * Decides when to show a Unity Ads interstitial, starts the video reward and shows or hides the
 * icon ad area. Every interstitial request ends in interShow, which shows an ad only when si is 0,
 * no cooldown is running and a random roll wins. A shown ad starts a tpb4-second cooldown. The
 * icon area depends on both aiOn and tablet, so each setter recomputes it through aiUpd.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 広告の管理。インタースティシャル(Unity Ads)、動画リワード(VideoPlay)、アイコン広告の表示エリア。
/// サーバー情報(setServerInfo)が来るまでインタースティシャルは出さない。
/// </summary>
public class AdsMana : MonoBehaviour {

	public GameObject iconAdArea;	//アイコン広告のエリア
	public VideoPlay videoPlay;
	public WindowUIMana windowUIMana;

	//サーバー情報 : si 0以外はインタースティシャルなし
	int si = 1;
	int tpb1 = 10;	//リストを閉じたtpb1回ごと
	int tpb2 = 10;	//プレイ秒数
	int tpb3 = 10;	//最高階
	int tpb4 = 10;	//インタースティシャルの後、次まで出さない秒数
	int tpb5 = 50;	//確率(%)

	//この時刻(Time.time)までインタースティシャルを出さない
	float notInterTime = -1;

	//"tb" タブレット, "sp" スマホ, "o" その他, "" 不明
	string tablet = string.Empty;
	bool aiOn = true;

	public void setServerInfo(int si, int tpb1, int tpb2, int tpb3, int tpb4, int tpb5) {
		this.si = si;
		this.tpb1 = tpb1;
		this.tpb2 = tpb2;
		this.tpb3 = tpb3;
		this.tpb4 = tpb4;
		this.tpb5 = tpb5;
	}

	public void onInterShowFunc(float p) {
		interShow(p);
	}

	public void onInterShowFuncGoogle(float p) {
		interShow(p);
	}

	/// <summary>
	/// リストを閉じた時(クリスタル未購入の人)。tpb1回ごと、tpb2秒以上プレイ、最高階tpb3以上でtpb5%。
	/// </summary>
	public void onInterShowFunc(int listCloseTimes, float playSeconds, int bestFloorSum) {
		// tpb1 > 0 keeps the modulo from dividing by zero. With tpb1 = 10, close counts 0, 10 and
		// 20 qualify, and tpb5 = 50 becomes a chance of 0.5.
		if (tpb1 > 0 && listCloseTimes % tpb1 == 0 && playSeconds >= tpb2 && bestFloorSum >= tpb3) {
			interShow(tpb5 * 0.01f);
		}
	}

	/// <summary>
	/// t秒間インタースティシャルを出さない。マイナスで解除。
	/// </summary>
	public void setNotInterTime(float t) {
		// The time is measured from now: t = 30 at Time.time 100 blocks interstitials until 130.
		notInterTime = Time.time + t;
	}

	void interShow(float p) {
		if (si != 0 || Time.time < notInterTime) {
			return;
		}
		// Random.value lies in [0,1], so p = 0 never shows an ad and p = 0.5 shows one about half
		// the time.
		if (Random.value < p && Advertisement.isReady()) {
			Advertisement.Show();
			setNotInterTime(tpb4);
		}
	}

	//動画リワード
	public void dougaStart() {
		videoPlay.videoStart();
	}

	//動画の報酬 : クリスタル獲得ウィンドウ
	public void dougaHousyu() {
		windowUIMana.kakutokuWindowStart(1, 1);
	}

	public void aiHide() {
		aiOn = false;
		aiUpd();
	}

	public void aiShow() {
		aiOn = true;
		aiUpd();
	}

	public void setTablet(string kind) {
		tablet = kind;
		aiUpd();
	}

	//タブレットではアイコン広告を出さない
	void aiUpd() {
		iconAdArea.SetActive(aiOn && tablet != "tb");
	}
}
