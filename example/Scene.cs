// The host's part of the scene: builds every object, prefab and reference that the Unity scene and its
// prefabs would hold, names them as the scripts look them up and sets their starting states.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The settings Main fills from the command line. A null Lang falls back to the current UI
	/// culture in Language, and a null or empty Server falls back to the local default in Build.
	/// </summary>
	public class Options
	{
		public string Lang, Save, Server;
		public int Seed;
	}

	public static class Scene
	{
		/// <summary>
		/// Parallel to labelKeys, so the Text at index i shows the key at index i. Txt fills both,
		/// and Make hands them to FirstL as arrays once every label exists.
		/// </summary>
		static List<Text> labelTexts;
		static List<string> labelKeys;
		/// <summary>
		/// Made at the start of Make, before the first Txt call, because each keyed label is given
		/// this font.
		/// </summary>
		static Font bold;

		public static World Build(Options o)
		{
			// Language, save path and random seed are set before any object is built, so every
			// script created in Make sees them from its first use.
			Host.Reset();
			Application.systemLanguage = Language(o.Lang);
			// The directory is created first and its full path then becomes persistentDataPath, so
			// "save" turns into an absolute path under the working directory.
			if (o.Save != null) { Directory.CreateDirectory(o.Save); Application.persistentDataPath = Path.GetFullPath(o.Save); }
			UnityEngine.Random.InitState(o.Seed);
			// The code's config host always goes to this machine: --server, else the InfoServer's usual port.
			Host.Hosts["api.example"] = new Uri(string.IsNullOrEmpty(o.Server) ? "http://127.0.0.1:8765" : o.Server).Authority;
			// New lists for each Build, so labels from an earlier scene never reach this scene's
			// FirstL.
			labelTexts = new List<Text>(); labelKeys = new List<string>();
			Host.BeginScene();
			var w = new World();
			Make(w);
			Host.EndScene();
			return w;
		}

		/// <summary>A language option (ja, en, zh, zh-cn, zh-tw, ko, es, id, or a SystemLanguage name) as the system language.</summary>
		public static SystemLanguage Language(string s)
		{
			// A null option takes the current UI culture name, lowercased, so "en-US" becomes
			// "en-us" before matching.
			s = (s ?? System.Globalization.CultureInfo.CurrentUICulture.Name).ToLowerInvariant();
			switch (s)
			{
				case "ja": return SystemLanguage.Japanese;
				case "zh": return SystemLanguage.Chinese;
				case "zh-cn": case "zh-hans": return SystemLanguage.ChineseSimplified;
				case "zh-tw": case "zh-hant": return SystemLanguage.ChineseTraditional;
				case "ko": return SystemLanguage.Korean;
				case "es": return SystemLanguage.Spanish;
				case "id": return SystemLanguage.Indonesian;
			}
			// Matches any SystemLanguage name without regard to case, such as "french" or
			// "Korean". Enum.TryParse also accepts numeric strings.
			if (Enum.TryParse(s, true, out SystemLanguage l)) return l;
			// Chinese variants not listed above are split by their ending: "zh-hk" gives
			// ChineseTraditional and "zh-sg" gives ChineseSimplified.
			if (s.StartsWith("zh-")) return s.EndsWith("tw") || s.EndsWith("hk") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
			// The region is dropped and the call repeated once: "ja-jp" becomes "ja", which is
			// Japanese. "en-us" becomes "en", which reaches the English fallback. Any other string
			// is English.
			return s.Length > 2 && s[2] == '-' ? Language(s.Substring(0, 2)) : SystemLanguage.English;
		}

		// ---- small builders ----
		static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0)
		{
			var g = new GameObject(name);
			// The position is set after parenting, so x and y are relative to the parent, or world
			// coordinates for a root.
			if (parent != null) g.transform.SetParent(parent.transform);
			g.transform.localPosition = new Vector3(x, y, 0);
			return g;
		}
		static Sprite Sp(string name) => Host.Sprite(name);
		/// <summary>
		/// Frames are named by appending the index, so Sps("kumo", 5) loads kumo0 through kumo4.
		/// </summary>
		static Sprite[] Sps(string name, int n) { var a = new Sprite[n]; for (int i = 0; i < n; i++) a[i] = Sp(name + i); return a; }
		static SpriteRenderer Spr(GameObject parent, string name, float x = 0, float y = 0, string sprite = null)
		{
			// With a null parent the object is a root at the origin, and x and y are ignored.
			var g = parent == null ? new GameObject(name) : Go(name, parent, x, y);
			var r = g.AddComponent<SpriteRenderer>();
			// Without an explicit sprite name, the sprite is looked up by the object's own name.
			r.sprite = Sp(sprite ?? name);
			return r;
		}
		/// <summary>A UI object: a RectTransform of w x h whose centre is (x, y) from its parent's centre.</summary>
		static GameObject Ui(GameObject parent, string name, float x = 0, float y = 0, float w = 100, float h = 100, bool on = true)
		{
			var g = Go(name, parent, x, y);
			// Rt depends on this component: it casts the object's transform to RectTransform.
			g.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
			// The object is deactivated only after it is built, so children can still be attached
			// to it.
			if (!on) g.SetActive(false);
			return g;
		}
		static RectTransform Rt(GameObject g) => (RectTransform)g.transform;
		static Image Img(GameObject parent, string name, float x = 0, float y = 0, float w = 100, float h = 100)
		{
			var i = Ui(parent, name, x, y, w, h).AddComponent<Image>();
			// As in Spr, the sprite name is the object's name.
			i.sprite = Sp(name);
			return i;
		}
		/// <summary>A Text; key is a localization key given to FirstL, "=..." a plain label.</summary>
		static Text Txt(GameObject parent, string name, float x = 0, float y = 0, string key = null)
		{
			// Every Text is 200 x 40 and starts empty. With no key it stays empty until a script
			// writes to it.
			var t = Ui(parent, name, x, y, 200, 40).AddComponent<Text>();
			t.text = "";
			// "=OK" shows "OK" as it is. It is not registered, so it is never localized and keeps
			// the default font.
			if (key != null && key.StartsWith("=")) t.text = key.Substring(1);
			else if (key != null) { labelTexts.Add(t); labelKeys.Add(key); t.tag = "TextTag"; t.font = bold; }
			return t;
		}
		/// <summary>A Button (its own Image as targetGraphic) calling onClick, with an optional label.</summary>
		static Button Btn(GameObject parent, string name, float x, float y, float w, float h, Action onClick, string key = null)
		{
			// The Image and the Button are on the same object. A null onClick adds no listener,
			// and the label becomes a child named "Label" at the button's centre.
			var img = Img(parent, name, x, y, w, h);
			var b = img.gameObject.AddComponent<Button>();
			b.targetGraphic = img;
			if (onClick != null) b.onClick.AddListener(() => onClick());
			if (key != null) Txt(img.gameObject, "Label", 0, 0, key);
			return b;
		}
		/// <summary>A list row button: Button + ButtonScriptUpDownClick (the list manager wires it).</summary>
		static Button RowBtn(GameObject row, string name, float x, float y, bool on = true)
		{
			// Row buttons are 150 x 70 and have no listener of their own. Their input reaches the
			// list manager through ButtonScriptUpDownClick, which Cmd returns.
			var b = Btn(row, name, x, y, 150, 70, null);
			b.gameObject.AddComponent<ButtonScriptUpDownClick>();
			if (!on) b.gameObject.SetActive(false);
			return b;
		}
		static ButtonScriptUpDownClick Cmd(Button b) => b.GetComponent<ButtonScriptUpDownClick>();
		/// <summary>
		/// Registers the object with the host as a prefab and returns the same object, so calls can
		/// be chained in assignments.
		/// </summary>
		static GameObject Prefab(GameObject g) { Host.MakePrefab(g); return g; }

		/// <summary>A scrolled list: the list object (inactive) with UIScroll and its manager, Mask / Content / Row.</summary>
		static GameObject List<T>(GameObject mainList, string name, MainGame mg, out T mane, out GameObject row) where T : ExtendsListContentMane
		{
			// The list is 800 x 384 and starts inactive. Inside it, a 780 x 300 Mask holds a
			// Content object, which holds a single Row template.
			var g = Ui(mainList, name, 0, 0, 800, 384, false);
			var sc = g.AddComponent<UIScroll>();
			mane = g.AddComponent<T>();
			var mask = Ui(g, "Mask", 0, -30, 780, 300);
			var content = Ui(mask, "Content", 0, 90, 780, 120);
			row = Ui(content, "Row", 0, 0, 780, 120);
			// The mask carries ButtonScriptEnter, and World.Drag sends its pointer enter and exit
			// to this Mask.
			sc.maskRT = Rt(mask); sc.canvasBSEnter = mask.AddComponent<ButtonScriptEnter>();
			sc.contentView = content; sc.contentViewRT = Rt(content); sc.content = row; sc.listContentMane = mane;
			// The scroll and its manager point at each other, and the manager also gets MainGame.
			mane.uiScrollC = sc; mane.mainC = mg;
			return g;
		}

		// ---- the scene ----
		static void Make(World w)
		{
			// Must come first in Make, because Txt gives this font to every keyed label.
			bold = new Font { name = "migmix-bold" };
			var dataMy = Host.LoadTable<DataMy>();
			var dataFloor = Host.LoadTable<DataFloor>();
			var dataEnemy = Host.LoadTable<DataEnemy>();
			var dataItem = Host.LoadTable<DataItem>();
			var dataLoc = Host.LoadTable<DataLocalize>();

			// Roots that live from the first frame
			var camGo = Go("GameCamera", null, 0, 600);
			camGo.transform.position = new Vector3(0, 600, -10);
			var cam = camGo.AddComponent<Camera>();
			cam.orthographicSize = 600;
			var gcam = camGo.AddComponent<GameCamera>();
			// GameCamera and GetLange are created disabled.
			gcam.enabled = false;
			var l = Go("L").AddComponent<L>();
			l.loc = dataLoc; l.migmixBold = bold; l.migmixNormal = new Font { name = "migmix-normal" };
			var getLange = Go("GetLange").AddComponent<GetLange>();
			// L and GetLange hold references to each other.
			getLange.enabled = false; getLange.l = l; l.getLange = getLange;
			var getTablet = Go("GetTablet").AddComponent<GetTablet>();
			var sarber = Go("SarberInfo").AddComponent<SarberInfo>();
			// A root canvas with the same 800 x 1200 size and centre as game/UI. Its text uses
			// "=", so it is never localized.
			var loadCanvas = Ui(null, "LoadCanvas", 400, 600, 800, 1200);
			loadCanvas.AddComponent<Image>().sprite = Sp("load");
			Txt(loadCanvas, "Text", 0, 0, "=Loading...");
			var firstLoad = Go("FirstLoad").AddComponent<FirstLoad>();
			var game = Go("game");
			var ads = Go("ads");
			// The ads root starts inactive. FirstLoad holds it through firstLoad.ads.
			ads.SetActive(false);

			// game/Main: the managers
			var main = Go("Main", game);
			// Every manager is a component of the single object game/Main. TounoHousekiParame is
			// added without a reference kept here.
			var mg = main.AddComponent<MainGame>();
			var mpm = main.AddComponent<MainParameMana>();
			var pm = main.AddComponent<ParameMane>();
			var kpm = main.AddComponent<KakeraParameMane>();
			var mm = main.AddComponent<MyManager>();
			var efm = main.AddComponent<EnemyFloorManager>();
			var egm = main.AddComponent<EnemyGraMane>();
			var hgm = main.AddComponent<HeroGraMane>();
			var eff = main.AddComponent<Effect>();
			var zsm = main.AddComponent<ZikkouSkillManager>();
			var spm = main.AddComponent<ShopParameMane>();
			var gra = main.AddComponent<SkillTounokakeraGraMan>();
			var se = main.AddComponent<SE>();
			var sns = main.AddComponent<Sns>();
			main.AddComponent<TounoHousekiParame>();

			var sound = Go("Sound", game);
			var seSrc = Go("SESource", sound).AddComponent<AudioSource>();
			var bgmSrc = Go("BGMSource", sound).AddComponent<AudioSource>();
			se.sound = seSrc;
			// These clips carry only a name.
			se.seSyoukan = new AudioClip { name = "syoukan" }; se.seOk = new AudioClip { name = "ok" };
			se.seBuy = new AudioClip { name = "buy" }; se.seTouZouka = new AudioClip { name = "touZouka" };

			// Effects in the scene
			var effects = Go("Effects", game);
			// Effects are parked off screen at (-1000, -1000). All three Syoukan share the frames
			// syoukan_0 to syoukan_9, and each Wapu uses wapu_0 to wapu_8.
			Syoukan Syo(string n, int frames) { var s = Go(n, effects, -1000, -1000).AddComponent<Syoukan>(); s.sr = s.gameObject.AddComponent<SpriteRenderer>(); s.syoukanSp = Sps("syoukan_", frames); return s; }
			Wapu Wap(string n) { var s = Go(n, effects, -1000, -1000).AddComponent<Wapu>(); s.sr = s.gameObject.AddComponent<SpriteRenderer>(); s.syoukanSp = Sps("wapu_", 9); return s; }
			eff.syoukanC = Syo("Syoukan1", 10); eff.syoukan2C = Syo("Syoukan2", 10); eff.syoukanMiniC = Syo("SyoukanMini", 10);
			eff.wapuC = Wap("Wapu1"); eff.wapu2C = Wap("Wapu2");

			var chest = Go("CloudChest", game, -180, 600);
			var kumoT = chest.AddComponent<KumoTakarabako>();
			chest.AddComponent<SpriteRenderer>().sprite = Sp("kumo_takarabako");

			// Background that GameCamera moves
			var back = Go("Background", game);
			gcam.backSoraSR = Spr(back, "Sky", 0, 600, "sora"); gcam.backSora = gcam.backSoraSR.gameObject;
			gcam.fog = Spr(back, "Fog", -400, 600).gameObject; gcam.fog2 = Spr(back, "Fog2", -400, 600).gameObject;
			gcam.haikeiYama1 = Spr(back, "Hill1", 0, -60, "yama1").transform; gcam.haikeiYama2 = Spr(back, "Hill2", 0, -90, "yama2").transform;
			gcam.haikeiYama3 = Spr(back, "Hill3", 0, -120, "yama3").transform; gcam.haikeiMori = Spr(back, "Forest", 0, -40, "mori").transform;
			gcam.kumo = new Transform[5];
			// Five objects all named "Cloud", at y 200, 450, 700, 950 and 1200 with sprites kumo0
			// to kumo4. World.Find reaches them as Cloud#0 to Cloud#4.
			for (int i = 0; i < 5; i++) gcam.kumo[i] = Spr(back, "Cloud", 0, 200 + i * 250, "kumo" + i).transform;
			gcam.kumoSP = Sps("kumo", 5);
			gcam.startAnimeSP = Spr(game, "StartAnime", 0, 0, "start"); gcam.startAnime = gcam.startAnimeSP.gameObject;

			// Prefab templates
			var floor = Go("floor"); floor.AddComponent<Floor>();
			Spr(floor, "kabe", 0, 64); Spr(floor, "Kaidan", -129, 40, "kaidan"); Spr(floor, "rightKabe", 140, 64); Spr(floor, "bottomKabe", 0, -4);
			efm.PFloor = Prefab(floor);
			GameObject FloorNum(int n)
			{
				var g = Go("FloorNum" + n); var f = g.AddComponent<FloorNum>();
				var r = new SpriteRenderer[4];
				// n digits are placed 15 units apart and all start on Num3_0. The array always has
				// 4 slots, so FloorNum(2) leaves a3 and a4 null, and n above 4 would overflow it.
				for (int i = 0; i < n; i++) r[i] = Spr(g, "a" + (i + 1), i * 15, 0, "Num3_0");
				f.a1 = r[0]; f.a2 = r[1]; f.a3 = r[2]; f.a4 = r[3];
				return Prefab(g);
			}
			efm.PFloorNum1 = FloorNum(1); efm.PFloorNum2 = FloorNum(2); efm.PFloorNum3 = FloorNum(3); efm.PFloorNum4 = FloorNum(4);
			efm.floor3Sp = Sp("floor3");

			var enemy = Go("enemy"); var en = enemy.AddComponent<Enemy>();
			en.boxCollider2d = enemy.AddComponent<BoxCollider2D>();
			// The 50 x 80 hit box starts disabled.
			en.boxCollider2d.size = new Vector2(50, 80); en.boxCollider2d.enabled = false;
			en.spriteRenderer = Spr(enemy, "sp", 0, 0, "m_placeholder"); en.spTF = en.spriteRenderer.transform;
			// The gauge is a child of gaugeBack, which sits 70 units above the enemy's origin.
			en.gaugeBack = Spr(enemy, "gaugeBack", 0, 70).transform; en.gauge = Spr(en.gaugeBack.gameObject, "gauge").transform;
			efm.PEne = Prefab(enemy);
			var drop = Spr(null, "dropItem", 0, 0, "drop_item"); drop.gameObject.AddComponent<DropItemAnim>();
			efm.PDropItem = Prefab(drop.gameObject);

			var my = Go("my"); var myC = my.AddComponent<My>();
			myC.spriteRenderer = my.AddComponent<SpriteRenderer>();
			// A BoxCollider2D of 30 x 50 raised by 25, so its bottom edge sits at the object's
			// origin.
			myC.circleCollider2D = my.AddComponent<BoxCollider2D>();
			myC.circleCollider2D.size = new Vector2(30, 50); myC.circleCollider2D.offset = new Vector2(0, 25);
			mm.PMy = Prefab(my);

			// The digit template is inactive and is itself a prefab. The num prefab refers to it
			// through PNum1_19.
			var digit = Spr(null, "digit", 0, 0, "Num1_0").gameObject; digit.SetActive(false);
			var num = Go("num"); num.AddComponent<DamegeText>().PNum1_19 = Prefab(digit);
			eff.PNum1 = Prefab(num);
			var coin = Spr(null, "coin").gameObject; coin.AddComponent<GetCoin>(); eff.PGetMoney = Prefab(coin);
			// Coin and item pickups use the same GetCoin component and differ only in sprite.
			var getItem = Spr(null, "getItem").gameObject; getItem.AddComponent<GetCoin>(); eff.PGetItem = Prefab(getItem);

			// Frames are skill0 to skill12, item0 to item30 and shop0 to shop8.
			gra.skill = Sps("skill", 13); gra.item = Sps("item", 31); gra.shop = Sps("shop", 9);
			// One scale per shop frame, 9 in all; frames 4 to 7 are drawn at 0.8 to 0.95.
			gra.shopScale = new float[] { 1, 1, 1, 1, 0.8f, 0.85f, 0.9f, 0.95f, 1 };

			// game/Store
			var store = Go("Store", game);
			var sa = store.AddComponent<StoreAndroidFunc>();
			var iab = store.AddComponent<GoogleIABEventListener>();
			var sios = store.AddComponent<StoreIOSFunc>();
			var skit = store.AddComponent<StoreKitEventListener>();

			// ads
			var adsMana = ads.AddComponent<AdsMana>();
			var unityAds = ads.AddComponent<UnityAdsScript>();
			var video = ads.AddComponent<VideoPlay>();

			// game/UI: the canvas
			var ui = Ui(game, "UI", 400, 600, 800, 1200);
			var mgu = ui.AddComponent<MainGameUI>();
			var wum = ui.AddComponent<WindowUIMana>();
			var galbe = ui.AddComponent<ScreenGALBETIA>();
			// ScreenSetting starts inactive.
			galbe.ScreenSetting = Rt(Ui(ui, "ScreenSetting", 0, 0, 800, 1200, false));

			var top = Ui(ui, "Top", 0, 550, 800, 100);
			top.AddComponent<ButtonScript>();
			mgu.topMainButtonUIRT = Rt(top);
			// Each top-bar caption is keyed for localization. The value Text beside it has no key,
			// so the UI script fills it.
			Txt(top, "CoinLabel", -320, 20, "コイン"); mgu.Coin = Txt(top, "Coin", -320, -15);
			Txt(top, "BestFloorLabel", -160, 20, "最上階"); mgu.BestFloor = Txt(top, "BestFloor", -160, -15);
			Txt(top, "HeroesLabel", 0, 20, "勇者"); mgu.HeroTimes = Txt(top, "Heroes", 0, -15);
			Txt(top, "SoldiersLabel", 160, 20, "兵士"); mgu.SoldierTimes = Txt(top, "Soldiers", 160, -15);
			Txt(top, "SealedLabel", 320, 20, "封印"); mgu.HuinTimes = Txt(top, "Sealed", 320, -15);
			mgu.keikokuText = Txt(ui, "Warning", 0, 100);
			// The method group binds the listener to this mgu instance when the button is built.
			var chestB = Btn(ui, "Chest", 320, 400, 90, 90, mgu.takarabakoOnButton);
			mgu.takarabakoObj = chestB.gameObject; mgu.takarabakoObjC = chestB.gameObject.AddComponent<TakarabakoBounsButton>();
			// The chest button's own Image serves as back, and a 30 x 30 alert sits at its upper
			// right.
			mgu.takarabakoObjC.back = chestB.GetComponent<Image>(); mgu.takarabakoObjC.ico = Img(chestB.gameObject, "Ico"); mgu.takarabakoObjC.bikkuri = Img(chestB.gameObject, "Alert", 30, 30, 30, 30);
			Btn(ui, "OptionButton", 340, 480, 100, 60, wum.optionStart, "オプション");
			var iconAd = Img(ui, "IconAd", 330, 280, 120, 120).gameObject;
			adsMana.iconAdArea = iconAd; adsMana.videoPlay = video; adsMana.windowUIMana = wum;
			skit.text = Txt(ui, "StoreLog", 0, 300); skit.storeIOSFunc = sios;
			// No click listener. The button only carries TestButtonScript.
			Btn(ui, "TestButton", 360, -200, 60, 60, null).gameObject.AddComponent<TestButtonScript>();

			var skills = Ui(ui, "Skills", -330, 200, 120, 400);
			Action[] skillOn = { zsm.skill1OnButton, zsm.skill2OnButton, zsm.skill3OnButton, zsm.skill4OnButton };
			string[] skillKey = { "スキル ドーピング", "スキル 金の雨", "スキル ワープ", "スキル 究極召喚" };
			zsm.skillText = new Text[4]; zsm.skillButton = new Button[4]; zsm.skillImage = new Image[4];
			for (int i = 0; i < 4; i++)
			{
				// Buttons are stacked 100 units apart, from y 150 for i = 0 down to y -150 for i =
				// 3. The four arrays share the index.
				var b = Btn(skills, "Skill" + (i + 1), 0, 150 - i * 100, 100, 90, skillOn[i], skillKey[i]);
				zsm.skillButton[i] = b; zsm.skillImage[i] = Img(b.gameObject, "Icon", 0, 10, 60, 60); zsm.skillText[i] = Txt(b.gameObject, "Time", 0, -30);
			}

			var tut = Img(ui, "Tutorial", 0, 0, 380, 170);
			var tm = tut.gameObject.AddComponent<TutorialManager>();
			tm.objRT = Rt(tut.gameObject); tm.objText = Txt(tut.gameObject, "Text");
			// The tutorial gets the camera, the canvas rect, MainGame, the floor manager and the
			// screen setting.
			tm.gameCamera = cam; tm.mainUIRT = Rt(ui); tm.mainC = mg; tm.enemyFloorMana = efm; tm.screenGALBETIA = galbe;

			var bottom = Ui(ui, "Bottom", 0, -560, 800, 80);
			// A 30 x 30 alert with NoTouchHantei at the button's upper right, hidden at first.
			// Only the hero and soldier buttons get one.
			GameObject Alert(Button b) { var a = Img(b.gameObject, "Alert", 80, 30, 30, 30).gameObject; a.AddComponent<NoTouchHantei>(); a.SetActive(false); return a; }
			mgu.heroBikkuri = Alert(Btn(bottom, "HeroButton", -300, 0, 190, 70, mgu.onClickHeroButton, "勇者"));
			mgu.soldierBikkuri = Alert(Btn(bottom, "SoldierButton", -100, 0, 190, 70, mgu.onClickSoldierButton, "兵士"));
			mgu.bottomButton3 = Btn(bottom, "ItemButton", 100, 0, 190, 70, mgu.onClickTounokakeraButton, "アイテム");
			mgu.bottomButton4 = Btn(bottom, "ShopButton", 300, 0, 190, 70, mgu.onClickShopButton, "ショップ");

			// game/UI/MainList and its four lists
			var mainList = Ui(ui, "MainList", 0, -408, 800, 384);
			mgu.mainList = mainList;
			// The crystal balance belongs to the open list, so closing the list hides it too.
			mgu.crystalBack = Img(mainList, "CrystalBack", 250, 878, 250, 50).gameObject; mgu.crystalBack.SetActive(false);
			Txt(mgu.crystalBack, "Label", -60, 0, "クリスタル"); mgu.crystalText = Txt(mgu.crystalBack, "Crystal", 60, 0, "=0");
			var area = Ui(mainList, "Area", -400, -192, 800, 384);
			// Area is offset by minus half its size, (-400, -192). Its rect is the one World.Drag
			// tests through UIMouseOverHantei.IsMouseOver.
			mainList.AddComponent<UIMouseOverHantei>().rt = Rt(area);
			Btn(mainList, "Close", 360, 170, 70, 40, mgu.onClickListClose, "閉じる");

			// The manager type is taken from the out variable. row is rebound by each List call
			// and then refers to that list's Row template.
			mgu.heroList = List(mainList, "HeroList", mg, out ListHeroContentMane lh, out var row);
			lh.parameMane = pm; lh.mainParaMana = mpm; lh.skillTounokakeraGraMane = gra;
			var hr = row.AddComponent<HeroListContent>(); row.AddComponent<ButtonScriptUpDownExit>();
			hr.contentImage = row.AddComponent<Image>();
			hr.imageBack = Img(row, "Back", -300, 0, 160, 110); hr.imageIcon = Img(row, "Icon", -300, 0, 80, 80); hr.bikkuriIcon = Img(row, "Alert", -250, 40, 30, 30);
			hr.textName = Txt(row, "Name", -130, 40); hr.textLV = Txt(row, "LV", 20, 40);
			// The Hero and Skill parts cover the same 300 x 80 area of the row.
			var hp = Ui(row, "Hero", -60, -10, 300, 80); hr.hero = hp;
			Txt(hp, "HPLabel", -100, 20, "=HP"); Txt(hp, "ATKLabel", -100, -5, "攻撃力"); Txt(hp, "SPEEDLabel", -100, -30, "移動速度");
			hr.textHP = Txt(hp, "HP", 0, 20); hr.textATK = Txt(hp, "ATK", 0, -5); hr.textSPEED = Txt(hp, "SPEED", 0, -30);
			hr.textPHP = Txt(hp, "PHP", 100, 20); hr.textPATK = Txt(hp, "PATK", 100, -5); hr.textPSPEED = Txt(hp, "PSPEED", 100, -30);
			var sk = Ui(row, "Skill", -60, -10, 300, 80); hr.skill = sk;
			hr.textSetumei = Txt(sk, "Setumei", 0, 20); hr.kasenImage = Img(sk, "Kasen", 0, -10, 280, 4);
			hr.textZyouken = Txt(sk, "Zyouken", 0, -15); hr.textGenzai = Txt(sk, "Genzai", -80, -35); hr.textAtai = Txt(sk, "Atai", 40, -35);
			hr.buttonLVUP = RowBtn(row, "LvUp", 300, 0); hr.buttonCLVUP = Cmd(hr.buttonLVUP);
			// buttonLVUPImage and imageLVUP refer to the same Image.
			hr.buttonLVUPImage = hr.imageLVUP = hr.buttonLVUP.GetComponent<Image>();
			hr.textCost = Txt(hr.buttonLVUP.gameObject, "Cost", 0, -15); hr.textLvUpTitle = Txt(hr.buttonLVUP.gameObject, "Title", 0, 15);
			// x10/x100 belong to the hero part, which the list hides on skill rows
			hr.buttonLVUP10 = RowBtn(hp, "LvUp10", 210, -25, false); hr.buttonCLVUP10 = Cmd(hr.buttonLVUP10);
			hr.buttonLVUP100 = RowBtn(hp, "LvUp100", 210, 45, false); hr.buttonCLVUP100 = Cmd(hr.buttonLVUP100);
			Txt(hr.buttonLVUP10.gameObject, "Label", 0, 0, "=x10"); Txt(hr.buttonLVUP100.gameObject, "Label", 0, 0, "=x100");

			mgu.soldierList = List(mainList, "SoldierList", mg, out ListSoldierContentMane ls, out row);
			ls.parameMane = pm; ls.mainParaMana = mpm; ls.heroGraMane = hgm;
			// The soldier manager is the only list manager also kept on MainGameUI, and MyManager
			// gets it as well.
			mgu.listSoldierContentMana = ls;
			var sr = row.AddComponent<SoldierListContent>(); row.AddComponent<ButtonScriptUpDownExit>(); row.AddComponent<Image>();
			sr.imageIcon = Img(row, "Icon", -320, 0, 80, 80); sr.bikkuriIcon = Img(row, "Alert", -280, 40, 30, 30);
			sr.contentListGauge = Img(row, "Gauge", -320, -50, 100, 10);
			sr.textName = Txt(row, "Name", -150, 40); sr.textLV = Txt(row, "LV", 0, 40);
			// Soldier rows have a fourth stat, spawn speed, laid out like the others 25 units
			// lower.
			Txt(row, "HPLabel", -200, 15, "=HP"); Txt(row, "ATKLabel", -200, -10, "攻撃力"); Txt(row, "SPEEDLabel", -200, -35, "移動速度"); Txt(row, "AddTimeLabel", -200, -55, "出現速度");
			sr.textHP = Txt(row, "HP", -100, 15); sr.textATK = Txt(row, "ATK", -100, -10); sr.textSPEED = Txt(row, "SPEED", -100, -35); sr.textAddTime = Txt(row, "AddTime", -100, -55);
			sr.textPHP = Txt(row, "PHP", 0, 15); sr.textPATK = Txt(row, "PATK", 0, -10); sr.textPSPEED = Txt(row, "PSPEED", 0, -35); sr.textPAddTime = Txt(row, "PAddTime", 0, -55);
			sr.buttonLVUP = RowBtn(row, "LvUp", 300, 0); sr.buttonCLVUP = Cmd(sr.buttonLVUP);
			sr.textCost = Txt(sr.buttonLVUP.gameObject, "Cost", 0, -15); sr.textLvUpTitle = Txt(sr.buttonLVUP.gameObject, "Title", 0, 15);
			sr.buttonLVUP10 = RowBtn(row, "LvUp10", 150, -35, false); sr.buttonCLVUP10 = Cmd(sr.buttonLVUP10);
			sr.buttonLVUP100 = RowBtn(row, "LvUp100", 150, 35, false); sr.buttonCLVUP100 = Cmd(sr.buttonLVUP100);
			Txt(sr.buttonLVUP10.gameObject, "Label", 0, 0, "=x10"); Txt(sr.buttonLVUP100.gameObject, "Label", 0, 0, "=x100");

			// Only the object is kept on MainGameUI for this list. Its rows have no level-up
			// button.
			var itemList = List(mainList, "ItemList", mg, out ListKakeraContentMane lk, out row);
			mgu.kakeraList = itemList;
			lk.kakeraParameMane = kpm; lk.skillTounokakeraGraMane = gra;
			// A keyed help text shown before any item exists.
			var help = Img(itemList, "Help", 0, 0, 600, 100); lk.soubiSetumeiImage = help; lk.soubiSetumeiText = Txt(help.gameObject, "Text", 0, 0, "アイテムはまだありません");
			// Unlike the other three rows, this row has no ButtonScriptUpDownExit.
			var kr = row.AddComponent<KakeraListContent>(); row.AddComponent<Image>();
			kr.imageIcon = Img(row, "Icon", -320, 0, 80, 80); kr.imageIconRT = Rt(kr.imageIcon.gameObject);
			kr.textName = Txt(row, "Name", -100, 30); kr.textSetumei = Txt(row, "Setumei", 0, -20);

			mgu.shopList = List(mainList, "ShopList", mg, out ListShopContentMane lp, out row);
			lp.shopParameMane = spm; lp.mainParaMana = mpm; lp.skillTounokakeraGraMane = gra; lp.storeAndroidFunc = sa; lp.storeIOSFunc = sios; lp.myManaC = mm; lp.mainUIC = mgu;
			var pr = row.AddComponent<ShopListContent>(); row.AddComponent<ButtonScriptUpDownExit>(); row.AddComponent<Image>();
			pr.imageIcon = Img(row, "Icon", -320, 0, 80, 80); pr.imageIconRT = Rt(pr.imageIcon.gameObject);
			pr.textName = Txt(row, "Name", -100, 30); pr.textSetumei = Txt(row, "Setumei", -50, -20);
			pr.buttonLVUP = RowBtn(row, "Buy", 300, 0); pr.buttonCLVUP = Cmd(pr.buttonLVUP);
			// A 24 x 24 icon left of the cost on the buy button.
			pr.buttonIcon = Img(pr.buttonLVUP.gameObject, "Icon", -50, -15, 24, 24);
			pr.textCost = Txt(pr.buttonLVUP.gameObject, "Cost", 0, -15); pr.textLvUpTitle = Txt(pr.buttonLVUP.gameObject, "Title", 0, 15);

			// Windows
			var optionBack = Img(ui, "OptionBack", 0, 0, 800, 1200).gameObject;
			wum.optionBack = optionBack;
			// Option, Info, Credit and Support are siblings inside OptionBack, so the OK button on
			// OptionBack shows with any of them.
			var option = Img(optionBack, "Option", 0, 50, 600, 700).gameObject; wum.windowOption = option;
			Txt(option, "Title", 0, 300, "オプション");
			wum.bgmImage = Btn(option, "BGM", -120, 150, 200, 90, wum.optionBGM, "=BGM").GetComponent<Image>();
			wum.seImage = Btn(option, "SE", 120, 150, 200, 90, wum.optionSE, "=SE").GetComponent<Image>();
			Btn(option, "RankingButton", 0, 30, 400, 80, wum.optionRanking, "ランキング");
			Btn(option, "InfoButton", 0, -70, 400, 80, wum.optionInfo, "情報");
			Btn(option, "CreditButton", 0, -170, 400, 80, wum.optionCredit, "クレジット");
			Btn(option, "SupportButton", 0, -270, 400, 80, wum.optionOuen, "応援");
			var info = Img(optionBack, "Info", 0, 50, 600, 700).gameObject; wum.windowInfo = info;
			Txt(info, "Title", 0, 300, "情報"); wum.windowInfoText = Txt(info, "Text", 0, 0);
			var credit = Img(optionBack, "Credit", 0, 50, 600, 700).gameObject; wum.windowCredit = credit;
			Txt(credit, "Title", 0, 300, "クレジット");
			var support = Img(optionBack, "Support", 0, 50, 600, 700).gameObject; wum.windowOuen = support;
			Txt(support, "Title", 0, 300, "応援"); wum.ouende1 = Txt(support, "Text1", 0, 220); wum.ouende2 = Txt(support, "Text2", 0, 180);
			Btn(support, "Twitter", 0, 80, 400, 80, sns.tweet, "=Twitter");
			Btn(support, "Facebook", 0, -20, 400, 80, sns.facebook, "=Facebook");
			// Only the LINE button's object is kept.
			sns.lineButton = Btn(support, "LINE", 0, -120, 400, 80, sns.line, "=LINE").gameObject;
			Btn(support, "Review", 0, -220, 400, 80, sns.rebyu, "レビュー");
			Btn(optionBack, "OK", 0, -380, 300, 90, wum.optionOK, "=OK");
			// The windows are built active and hidden only here, after all their children exist.
			info.SetActive(false); credit.SetActive(false); support.SetActive(false); option.SetActive(false); optionBack.SetActive(false);

			var videoW = Img(ui, "VideoWindow", 0, 100, 600, 400).gameObject; wum.dougaWindow = videoW;
			Txt(videoW, "Title", 0, 120, "動画を見てクリスタルを獲得しよう！");
			Btn(videoW, "Yes", -140, -120, 220, 80, wum.dougaShow, "はい"); Btn(videoW, "No", 140, -120, 220, 80, wum.dougaWindowClose, "閉じる");
			var reward = Img(ui, "RewardWindow", 0, 100, 600, 400).gameObject; wum.kakutokuWindow = reward;
			wum.kakutokuTitle = Txt(reward, "Title", 0, 120); wum.kakutokuSetumei = Txt(reward, "Text", 0, 20);
			Btn(reward, "OK", 0, -120, 260, 80, wum.kakutokuWindowClose, "=OK");
			var yesNo = Img(ui, "YesNoWindow", 0, 100, 600, 400).gameObject;
			var yn = wum.yesNoWindowC = yesNo.AddComponent<YesNoWindow>();
			yn.titleText = Txt(yesNo, "Title", 0, 120); yn.setumeiText = Txt(yesNo, "Text", 0, 20);
			// Button labels here have no key. YesNoWindow gets the Text objects through yesText
			// and noText.
			yn.yesText = Txt(Btn(yesNo, "Yes", -140, -120, 220, 80, yn.onYesFunc).gameObject, "Text");
			yn.noText = Txt(Btn(yesNo, "No", 140, -120, 220, 80, yn.onNoFunc).gameObject, "Text");
			var itemW = Img(ui, "ItemWindow", 0, 100, 600, 500).gameObject; wum.takarabakoWindow = itemW;
			// These children get no field here. Only wum.takarabakoWindow points at the window.
			Txt(itemW, "Title", 0, 200); Img(itemW, "Ico", 0, 100, 100, 100);
			Txt(Img(itemW, "Window1", 0, 20, 500, 50).gameObject, "Name"); Txt(Img(itemW, "Window2", 0, -70, 500, 100).gameObject, "Setumei");
			Btn(itemW, "Close", 0, -190, 260, 80, wum.onTakarabakoWindowCloseButton, "閉じる");
			var storeLoading = Img(ui, "StoreLoading", 0, 0, 800, 1200).gameObject;
			Txt(storeLoading, "Text", 0, 0, "読み込み中");
			// Every popup starts hidden.
			videoW.SetActive(false); reward.SetActive(false); yesNo.SetActive(false); itemW.SetActive(false); storeLoading.SetActive(false);

			// FirstL is added after the last keyed label. A keyed Txt created after this line
			// would not be localized.
			var firstL = ui.AddComponent<FirstL>();
			firstL.texts = labelTexts.ToArray(); firstL.ls = labelKeys.ToArray();

			// ---- the references the inspector would hold ----
			mg.myMana = mm; mg.enemyFloorMana = efm; mg.windowUIMana = wum; mg.parameMane = pm; mg.heroGraMane = hgm; mg.enemyGraMane = egm;
			mg.mainParaMana = mpm; mg.gameCamera = cam; mg.gameCameraC = gcam; mg.effectC = eff; mg.zikkouSkillManeC = zsm; mg.mainUIRT = Rt(ui);
			// optionWindow is the OptionBack overlay, not the inner Option panel, and GameCamera
			// gets the same object.
			mg.mainUIC = mgu; mg.unityAdsScriptC = unityAds; mg.optionWindow = optionBack; mg.kumoTakarabakoC = kumoT;
			mpm.mainC = mg; mpm.mainGaUIC = mgu; mpm.windowUIMana = wum; mpm.kakeraParaMana = kpm; mpm.parameMane = pm; mpm.skillTounokakeraGraMane = gra;
			pm.mainC = mg; pm.mainParaMana = mpm; pm.myMana = mm; pm.enemyFloorMane = efm; pm.dataMy = dataMy; pm.kakeraParaMana = kpm;
			kpm.mainC = mg; kpm.myManaC = mm; kpm.enemyFloorMane = efm; kpm.dataItem = dataItem; kpm.parameMana = pm;
			mm.mainC = mg; mm.MainUIC = mgu; mm.effectC = eff; mm.seC = se; mm.listSoldierContentManeC = ls; mm.enemyFloorManager = efm;
			mm.parameMane = pm; mm.kakeraParaMana = kpm; mm.gameCamera = cam;
			efm.mainC = mg; efm.mainGaUIC = mgu; efm.mainParaMana = mpm; efm.kakeraParaMana = kpm; efm.gameCamera = cam; efm.seC = se; efm.dataFloor = dataFloor;
			egm.dataEnemy = dataEnemy; hgm.parameManeC = pm; eff.gameCamera = gcam;
			zsm.mainC = mg; zsm.myManaC = mm; zsm.enemyFloorManaC = efm; zsm.parameManeC = pm; zsm.listShopContentManeC = lp; zsm.kakeraParaMana = kpm;
			spm.mainC = mg; spm.myManaC = mm; spm.mainParaMana = mpm; spm.enemyFloorMane = efm; spm.zikkouSkillManager = zsm; spm.parameMana = pm; spm.effect = eff;
			sns.mainParaMana = mpm;
			gcam.myManaC = mm; gcam.mainUIRT = Rt(ui); gcam.mainUIC = mgu; gcam.optionWindow = optionBack; gcam.gameCamera = cam;
			firstLoad.game = game; firstLoad.effect = eff; firstLoad.parameMane = pm; firstLoad.mainParaMana = mpm; firstLoad.enemyFloorMane = efm;
			firstLoad.gameCamera = gcam; firstLoad.ads = ads; firstLoad.sarverInfo = sarber; firstLoad.loadCanmpas = loadCanvas;
			sarber.mainC = mg; sarber.adsMana = adsMana; getTablet.adsMana = adsMana;
			unityAds.adsMana = adsMana; video.windowUIMana = wum; video.unityAdsScriptC = unityAds;
			mgu.mainParaMana = mpm; mgu.parameMane = pm; mgu.windowUIMana = wum; mgu.adsMana = adsMana;
			wum.mainParaMana = mpm; wum.mainGaUIC = mgu; wum.adsMana = adsMana; wum.bgm = bgmSrc; wum.se = seSrc;
			kumoT.gameCamera = gcam; kumoT.windowUIMana = wum;
			sa.loadBack = storeLoading; sa.gIABEventL = iab; sa.shopParameMane = spm; sa.listShopContentManeC = lp; iab.storeAndroidFunc = sa;
			sios.loadBack = storeLoading; sios.shopParameMane = spm; sios.listShopContentManeC = lp;

			// The nine roots built here. World.RootObjects adds the roots that scripts create
			// later.
			w.Roots = new List<GameObject> { camGo, l.gameObject, getLange.gameObject, getTablet.gameObject, sarber.gameObject, loadCanvas, firstLoad.gameObject, game, ads };
			// Typed handles that World's commands read, such as Floors, Units, Camera and
			// CloudChest in WorldState.
			w.Main = mg; w.MainUI = mgu; w.Windows = wum; w.Params = mpm; w.Parame = pm; w.Units = mm; w.Floors = efm; w.Camera = gcam;
			w.Skills = zsm; w.Items = kpm; w.Shop = spm; w.Ads = adsMana; w.Store = sa; w.CloudChest = kumoT; w.L = l;
		}
	}
}
