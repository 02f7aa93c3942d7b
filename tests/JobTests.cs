// One test a job of design.md §5 (numbered the same), each driven through the start's scene and frame loop.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its own Game fixture in a using declaration. Its Dispose deletes the temp save
/// folder and kills any config server process when the test ends. The tests also share statics such
/// as L, Host, Application.platform and GameObject.Find, and the assembly attribute in Game.cs runs
/// them one at a time.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Paths are slash-joined object names from the scene root, and list rows are named Row#n by
	/// position. Tap0 is a command for the frame loop that taps screen point (400, 560); every test
	/// uses it to summon a hero.
	/// </summary>
	const string UI = "game/UI/", Hero = "game/UI/MainList/HeroList/Mask/Content/", Soldier = "game/UI/MainList/SoldierList/Mask/Content/",
		Shop = "game/UI/MainList/ShopList/Mask/Content/", Tap0 = "tap 400 560";
	/// <summary>
	/// Takes the My component of every child of the object named myObj. Callers filter on the on
	/// flag, so only units in play are counted.
	/// </summary>
	static System.Collections.Generic.IEnumerable<My> Units() => GameObject.Find("myObj").transform.Cast<Transform>().Select(t => t.GetComponent<My>());
	/// <summary>The active list row whose Name shows name.</summary>
	static string Row(Game g, string content, string name) =>
		content + "Row#" + g.Find(content).transform.Cast<Transform>().Select((t, i) => (t, i)).First(x => x.t.gameObject.activeSelf && x.t.Find("Name").GetComponent<Text>().text == name).i;
	/// <summary>
	/// Unix seconds from the wall clock, not game time advanced by Wait. Tests subtract from it to
	/// backdate saveTime so the game sees the app as away for a set span.
	/// </summary>
	static long Now => System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	[Fact]
	public void Job01_StartUp_LanguageStagedInitHud_ServerFallback()
	{
		// Only 0.1 s of game time, so the staged start-up is still on its load canvas.
		using var g = Game.Start("en", wait: 0.1f);
		Assert.False(g.On("game"));
		Assert.True(g.On("LoadCanvas"));
		g.Wait(3);
		// The language "en" maps to country index 1; Job21 checks the whole mapping.
		Assert.Equal(1, L.getContry());
		Assert.True(g.On("game") && g.On("ads") && g.W.Camera.enabled);
		// The load canvas is removed from the scene, not only hidden, so Find returns null.
		Assert.Null(g.Find("LoadCanvas"));
		// HUD labels in this order: 0 coins, best floor 1, 0 heroes out of a limit of 5, 0
		// soldiers, 0 sealed.
		Assert.Equal(new[] { "0", "1", "0/5", "0", "0" }, new[] { "Coin", "BestFloor", "Heroes", "Soldiers", "Sealed" }.Select(t => g.Text(UI + "Top/" + t)));
		Assert.Equal("0", g.Text("CrystalBack/Crystal"));
		Assert.Equal(L.g("コイン"), g.Text(UI + "Top/CoinLabel"));
		// The English label must differ from the Japanese key. Otherwise the check above would
		// also pass if L.g returned its key unchanged.
		Assert.NotEqual("コイン", L.g("コイン"));
		// No server: the offline defaults (si 1) keep interstitials off when a list closes.
		g.Offline();
		// Two clicks on the same bottom button open and then close the hero list. The close is the
		// step that may show an interstitial.
		g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton");
		Assert.Equal(0, g.Ads);
	}

	[Fact]
	public void Job01_StartUp_ServerAnswer()
	{
		// The fixture is made without Open, so the info server process is tied to it (and killed
		// by Dispose) before the launch.
		using var g = new Game();
		// The answers go to InfoServer.dll as command-line arguments after the port.
		var url = Game.InfoServer(g, "si=0 tpb1=1 tpb2=0 tpb3=0 tpb4=60 tpb5=100");
		g.Open("ja", server: url);
		// Every list close (tpb1 1) shows one with chance 100 % once the answer is in.
		Assert.True(g.Until(() => { g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton"); return g.Ads > 0; }));
		// The request must have come back without an error logged.
		Assert.DoesNotContain("WWW Error", g.Log.ToString());
		// Exactly one, because Until stops at the first poll where Ads is above zero.
		Assert.Equal(1, g.Ads);
		g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton");
		Assert.Equal(1, g.Ads);   // held off tpb4 = 60 s
		// 61 s of game time passes the 60 s spacing, so the next close may show another.
		g.Wait(61);
		g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton");
		Assert.Equal(2, g.Ads);
	}

	[Fact]
	public void Job02_SummonHeroesByTapping_RefusedAtTheLimit()
	{
		using var g = Game.Start();
		g.Do(Tap0);
		Assert.Equal("1/5", g.Text(UI + "Top/Heroes"));
		Assert.Equal(1, g.Count("[se] syoukan"));
		// The summon effect must sit within 200 of x = 0.
		Assert.True(System.Math.Abs(g.Find("game/Effects/Syoukan1").transform.position.x) < 200);
		Assert.False(g.Find(UI + "Warning").GetComponent<Text>().enabled);
		g.W.Units.setBerserkerKakuritu(1);   // skill 3's chance: a berserker is 1.5 times bigger, 5x attack, 3x hp
		g.Do(Tap0);
		// The base stats that both kinds of summon are compared against below.
		var h = g.W.Parame.getHeroLvUpStat();
		// With the chance forced to 1, the second summon must be the boosted one.
		Assert.Contains(Units(), m => m.on && m.atk == h.atk * 5 && m.hp == h.hp * 3 && m.transform.localScale.y == 1.5f);
		// The first summon, made before the chance was changed, keeps plain stats at scale 1.
		Assert.Contains(Units(), m => m.on && m.atk == h.atk && m.transform.localScale.y == 1);
		g.W.Units.setBerserkerKakuritu(0);
		// Six taps in all against a limit of 5. The sixth is refused, and the sound count of 5
		// shows the refused tap plays no summon sound.
		g.Do(Tap0, Tap0, Tap0, Tap0);
		Assert.Equal("5/5", g.Text(UI + "Top/Heroes"));
		Assert.Equal(5, g.Count("[se] syoukan"));
		var warn = g.Find(UI + "Warning").GetComponent<Text>();
		Assert.True(warn.enabled);
		Assert.Equal(L.g("召喚レベルがたりません！"), warn.text);
		// The warning must hide again within 2.5 s of game time.
		g.Wait(2.5f);
		Assert.False(warn.enabled);
	}

	[Fact]
	public void Job03_CombatAndClimbing_KillsPayCoinsAndOpenFloors()
	{
		using var g = Game.Start();
		// Two heroes, then 40 s of combat.
		g.Do(Tap0, Tap0);
		g.Wait(40);
		// At least one kill of the first enemy type has been counted.
		Assert.True(g.W.Floors.enemyDeadTimes[0] >= 1);
		Assert.True(g.Coins >= 1);
		Assert.True(g.W.Floors.activeFloorMax >= 3);
		Assert.True(int.Parse(g.Text(UI + "Top/BestFloor")) >= 3);
		// At least two touZouka sounds over the 40 s.
		Assert.True(g.Count("[se] touZouka") >= 2);
		Assert.True(GameObject.Find("effectObj").transform.childCount > 0);
		Assert.Equal(1f, g.W.Floors.getFloor(2).transform.localScale.y);   // the opening animation ended at full height
	}

	[Fact]
	public void Job04_SoldiersSpawnOnTimers_GaugeInList()
	{
		// 100 seeded coins pay for the first soldier type.
		using var g = Game.Start(save: new { coin = 100.0 });
		g.Click(UI + "Bottom/SoldierButton");
		// Buying level 1 starts that type's timer; no soldier is on the field yet.
		g.Click(Soldier + "Row#0/LvUp");
		Assert.Equal("0", g.Text(UI + "Top/Soldiers"));
		// Within 4 s the timer has spawned at least one soldier.
		g.Wait(4);
		Assert.NotEqual("0", g.Text(UI + "Top/Soldiers"));
		Assert.Contains(Units(), m => m.myID == 0 && m.on);
		// The row's gauge is read twice, one second apart, and must have risen in between.
		float f1 = g.Find(Soldier + "Row#0/Gauge").GetComponent<Image>().fillAmount;
		g.Wait(1);
		float f2 = g.Find(Soldier + "Row#0/Gauge").GetComponent<Image>().fillAmount;
		Assert.InRange(f1, 0f, 1f);
		Assert.True(f2 > f1);
	}

	[Fact]
	public void Job05_HeroList_LevelUps_Preview_Skills()
	{
		// Hero level 41. One LvUp gives 42, then LvUp10 rounds up to the next multiple of ten (50)
		// and LvUp100 to the next multiple of a hundred (100).
		using var g = Game.Start(save: new { coin = 1e15, heroSkillLV = Game.SkillLv((0, 41)) });
		g.Click(UI + "Bottom/HeroButton");
		// At this level the hero row shows both the x10 and the x100 buttons.
		Assert.True(g.On(Hero + "Row#0/Hero/LvUp10") && g.On(Hero + "Row#0/Hero/LvUp100"));
		g.Click(Hero + "Row#0/LvUp");
		Assert.Equal("42", g.Text(Hero + "Row#0/LV"));
		g.Click(Hero + "Row#0");   // pressing a row previews the next level's gain for a while
		// The preview is a coloured plus figure; two seconds later it is empty again.
		Assert.StartsWith("<color=#66DDFF>+", g.Text(Hero + "Row#0/Hero/PHP"));
		g.Wait(2);
		Assert.Equal("", g.Text(Hero + "Row#0/Hero/PHP"));
		g.Click(Hero + "Row#0/Hero/LvUp10");
		Assert.Equal("50", g.Text(Hero + "Row#0/LV"));
		g.Click(Hero + "Row#0/Hero/LvUp100");
		Assert.Equal("100", g.Text(Hero + "Row#0/LV"));
		Assert.Equal(100, g.W.Parame.getHeroLvUpStat().lv);
		// Skill 2 (seal) is hidden until skill 1 is learned, and needs best floor 20.
		Assert.Equal("? ? ? ?", g.Text(Hero + "Row#2/Name"));
		// The Alert mark on skill 1's row is on while its level-up is affordable and goes off once
		// it is bought.
		Assert.True(g.Find(Hero + "Row#1/Alert").GetComponent<Image>().enabled);
		g.Click(Hero + "Row#1/LvUp");
		Assert.False(g.Find(Hero + "Row#1/Alert").GetComponent<Image>().enabled);
		Assert.Equal(L.g("モンスター封印"), g.Text(Hero + "Row#2/Name"));
		// The condition text is coloured red, since best floor is still 1.
		Assert.StartsWith("<color=#FF8888>", g.Text(Hero + "Row#2/Skill/Zyouken"));
		Assert.False(g.Button(Hero + "Row#2/LvUp").interactable);
		// Six upward drags scroll the hero list to its bottom.
		for (int i = 0; i < 6; i++) g.Do("drag 400 50 400 350 0.3");
		// After the scroll, the first visible list id is no longer 0.
		Assert.NotEqual(0, g.W.MainUI.heroList.GetComponent<UIScroll>().getContentListID()[0]);
		Assert.False(g.On(Hero + "Row#0/Hero/LvUp10") || g.On(Hero + "Row#0/Hero/LvUp100"));   // the hero's x10/x100 go with its part
		g.Click(UI + "MainList/Close");
		g.Do(Tap0);
		Assert.Equal("1/7", g.Text(UI + "Top/Heroes"));   // skill 1: 7 heroes at once
	}

	[Fact]
	public void Job06_SoldierList_UnlockLevelUpHoldTeaser()
	{
		// 1e12 coins is enough for every purchase below.
		using var g = Game.Start(save: new { coin = 1e12 });
		g.Click(UI + "Bottom/SoldierButton");
		// Row 1 stays hidden and locked until row 0's type is bought.
		Assert.Equal("? ? ? ?", g.Text(Soldier + "Row#1/Name"));
		Assert.False(g.Button(Soldier + "Row#1/LvUp").interactable);
		Assert.Equal(L.g("獲得"), g.Text(Soldier + "Row#0/LvUp/Title"));
		// The alert icons are read only after 1.2 s of game time; Job22 waits the same way.
		g.Wait(1.2f);
		Assert.True(g.Find(Soldier + "Row#0/Alert").GetComponent<Image>().enabled);
		Assert.True(g.On(UI + "Bottom/SoldierButton/Alert"));
		g.Click(Soldier + "Row#0/LvUp");
		Assert.Equal("1", g.Text(Soldier + "Row#0/LV"));
		Assert.Equal(L.g("レベルアップ"), g.Text(Soldier + "Row#0/LvUp/Title"));
		Assert.Equal(L.g_my("my1"), g.Text(Soldier + "Row#1/Name"));
		Assert.Equal("? ? ? ?", g.Text(Soldier + "Row#2/Name"));
		Assert.False(g.On(Soldier + "Row#0/LvUp10"));
		// A hold repeats purchases. The test accepts any level from 12 to 60 rather than an exact
		// count.
		g.Do("hold " + Soldier + "Row#0/LvUp 2.5");
		int lv = int.Parse(g.Text(Soldier + "Row#0/LV"));
		Assert.InRange(lv, 12, 60);
		// LvUp10 was hidden at level 1 and is shown once the hold has raised the level to at least
		// 12.
		Assert.True(g.On(Soldier + "Row#0/LvUp10"));
		g.Click(Soldier + "Row#0/LvUp10");
		// LvUp10 goes to the next multiple of ten. For example, 37 becomes (3 + 1) * 10 = 40, and
		// 40 becomes 50.
		Assert.Equal((lv / 10 + 1) * 10, int.Parse(g.Text(Soldier + "Row#0/LV")));
		Assert.Equal((lv / 10 + 1) * 10, g.W.Parame.lvMy[0]);
	}

	[Fact]
	public void Job07_RareItem_ChestItemWindowBonusList()
	{
		var marks = new int[300]; marks[1] = 1;   // floor 2 carries an item
		var lvMy = new int[20]; lvMy[0] = 1;   // skill 10 adds a share of the soldiers' attack, which item 2 raises too
		// With resetTimes 1 the item button is enabled; Job19 shows the tutorial locks it
		// otherwise.
		using var g = Game.Start(save: new { enemyDropItemInfo = marks, resetTimes = 1, lvMy, heroSkillLV = Game.SkillLv((10, 1)) });
		// Hero attack before the item, for the comparison after it is gained.
		double atk = g.W.Parame.getHeroLvUpStat().atk;
		g.Do(Tap0, Tap0);
		// Up to 60 s in 1 s steps, until an enemy carrying the drop mark stands above y 100.
		Assert.True(g.WaitFor(() => GameObject.Find("enemyObj").transform.Cast<Transform>().Any(e => e.Find("dropItem(Clone)") != null && e.position.y > 100), 60));
		Assert.False(g.On(UI + "Chest"));
		// Up to 12 rounds of two summons and 5 s of fighting, stopping as soon as the chest shows.
		for (int i = 0; i < 12 && !g.On(UI + "Chest"); i++) { g.Do(Tap0, Tap0); g.Wait(5); }
		Assert.True(g.On(UI + "Chest"));
		g.Click(UI + "Chest");
		Assert.True(g.On(UI + "ItemWindow"));
		Assert.False(g.On(UI + "Chest"));
		Assert.Equal(L.g("アイテムを獲得しました！"), g.Text(UI + "ItemWindow/Title"));
		// The name of item 2 followed by its level.
		Assert.Equal(L.g_item("con2name") + " 1LV", g.Text(UI + "ItemWindow/Window1/Name"));
		g.Click(UI + "ItemWindow/Close");
		Assert.False(g.On(UI + "ItemWindow"));
		// Compared to 6 decimal places. For example, if getPara(2) were 10, the attack would be
		// 1.1 times the value read before.
		Assert.Equal(atk * (1 + g.W.Items.getPara(2) * 0.01f), g.W.Parame.getHeroLvUpStat().atk, 6);   // item 2 raises hero attack
		g.Click(UI + "Bottom/ItemButton");
		Assert.Equal(L.g_item("con2name") + " 1LV", g.Text("game/UI/MainList/ItemList/Mask/Content/Row#0/Name"));
		// The list's help text is hidden once the list holds an item.
		Assert.False(g.Find("game/UI/MainList/ItemList/Help/Text").GetComponent<Text>().enabled);
	}

	[Fact]
	public void Job08_ActiveSkill_StartActiveCooldownReady_Saved()
	{
		// Hero level 50 with skill 6 learned makes Skill1 usable, while Skill2 stays locked.
		using var g = Game.Start(save: new { heroSkillLV = Game.SkillLv((0, 50), (6, 1)) });
		const string s1 = UI + "Skills/Skill1";
		Assert.True(g.Button(s1).interactable);
		Assert.False(g.Button(UI + "Skills/Skill2").interactable);
		g.Click(s1);
		g.Wait(5);
		Assert.True(g.Find(s1 + "/Time").GetComponent<Text>().enabled);
		// 0:24 or 0:25 after 5 s, so the active phase lasts about 30 s.
		Assert.Matches("^0:2[45]$", g.Text(s1 + "/Time"));
		g.Do("quit");
		g.Open();   // restored while active
		// The countdown went on across the relaunch, including Open's own 3 s wait: 25 - 3 = 22.
		Assert.Matches("^0:(1|2[0-2])", g.Text(s1 + "/Time"));
		g.Do(Tap0, Tap0, Tap0);
		var boosted = new System.Collections.Generic.Dictionary<My, float>();
		// The wait steps one frame (1/60 s) at a time. While Time still starts with 0: it records
		// each active unit's speed; it stops on the first frame it doesn't. So boosted holds the
		// last speeds seen while the skill was active.
		Assert.True(g.WaitFor(() => { if (!g.Text(s1 + "/Time").StartsWith("0:")) return true; boosted = Units().Where(u => u.on).ToDictionary(u => u, u => u.speed); return false; }, 30, 1 / 60f));
		// The speed factor is skill 6's i2 as a percentage. For example, i2 = 50 gives 1.5.
		float bai = 1 + g.W.Parame.getSkillParame(6).i2 * 0.01f;
		Assert.NotEmpty(boosted);
		Assert.All(Units().Where(u => u.on && boosted.ContainsKey(u)), u => Assert.Equal(boosted[u] / bai, u.speed, 2));   // doping ends: own speed again
		g.Wait(9);
		Assert.False(g.Button(s1).interactable);
		// The 600 s cooldown, 9 s in, shows 9:4x or 9:5x.
		Assert.Matches("^9:[45]", g.Text(s1 + "/Time"));
		// 570 s later it is still cooling down, and 30 s after that it is ready.
		g.Wait(570);
		Assert.False(g.Button(s1).interactable);
		g.Wait(30);
		Assert.True(g.Button(s1).interactable);
		Assert.False(g.Find(s1 + "/Time").GetComponent<Text>().enabled);
		g.Click(s1);   // and it starts again
		Assert.True(g.Find(s1 + "/Time").GetComponent<Text>().enabled);
	}

	[Fact]
	public void Job09_Shop_GemItems_Support_UnpaidStore()
	{
		// 30 crystals and best floor 5.
		using var g = Game.Start(save: new { crystal = 30, bestFloor = 5 });
		g.Click(UI + "Bottom/ShopButton");
		Assert.True(g.On("CrystalBack"));
		Assert.Equal("30", g.Text("CrystalBack/Crystal"));
		Assert.Equal(L.g("究極コイン"), g.Text(Shop + "Row#0/Name"));
		// The expected gain is the floor 5 coin value times 260, plus 100000.
		double gain = g.W.Floors.getCoin(5, 0, false, false) * 260 + 100000;
		g.Click(Shop + "Row#0/Buy");
		g.Wait(2);
		// L.Tani formats the figure the way the HUD shows it.
		Assert.Equal(L.Tani(gain), g.Text(UI + "Top/Coin"));
		Assert.Equal("20", g.Text("CrystalBack/Crystal"));   // 10 crystals spent
		// Stored reads the value back through ES2, so the spend has been written to the save.
		Assert.Equal(20, g.Stored<int>("crystal"));
		g.Click(Shop + "Row#1/Buy");   // fairies: 0.1 s apart on the best floor for 100 s
		g.Wait(1);
		// The units with myID -2 arrive on floor number 4. The range 5 to 10 after 1 s leaves room
		// for frame timing.
		Assert.InRange(Units().Count(m => m.on && m.myID == -2 && m.currentFloorNum == 4), 5, 10);
		g.Click(Shop + "Row#1/Buy");
		Assert.Equal(L.g("使用中です"), g.Text(UI + "Warning"));   // not again while they come
		// The refused buy spends nothing: the count went from 20 to 10 on the first fairy buy
		// only.
		Assert.Equal(10, g.Stored<int>("crystal"));
		g.Wait(90);
		// Still on after 91 s, and off by 101 s.
		Assert.True(g.W.Units.isSkillDowahuOn());
		g.Wait(10);
		Assert.False(g.W.Units.isSkillDowahuOn());
		// Shop row 3 opens the Support window on the option panel.
		g.Click(Shop + "Row#3/Buy");
		Assert.True(g.On(UI + "OptionBack/Support"));
		g.Click(UI + "OptionBack/OK");
		Assert.False(g.On(UI + "OptionBack"));
		g.Click(UI + "Bottom/ShopButton");
		// Scrolls the shop list and waits for it to settle so the crystal row is visible.
		g.Do("drag 400 50 400 350 0.3", "wait 1");
		// The row is found by its shown name, with [0] replaced by 10.
		var buy = g.Find(Row(g, Shop, L.g("クリスタル [0]個").Replace("[0]", "10")) + "/Buy");
		// Pressing through Host directly lets the test see the loading state before the store's
		// answer arrives.
		Host.PointerDown(buy); Host.PointerUp(buy);   // the answer comes a frame later
		Assert.Contains("[iab] purchaseProduct crystal1", g.Log.ToString());
		Assert.True(g.On(UI + "StoreLoading"));
		// The button is disabled while the purchase is pending and enabled again after the answer.
		Assert.False(buy.GetComponent<Button>().enabled);
		g.Wait(0.1f);
		Assert.False(g.On(UI + "StoreLoading"));
		Assert.True(buy.GetComponent<Button>().enabled);
		// Nothing was paid, so the crystals stay at 10.
		Assert.Equal(10, g.Stored<int>("crystal"));
	}

	[Fact]
	public void Job10_VideoChest_DeclineThenWatchForACrystal()
	{
		using var g = Game.Start();
		// Waits up to 400 s in 10 s steps for the chest, then 3 s more, then taps the screen point
		// of its world position.
		void TapChest()
		{
			Assert.True(g.WaitFor(() => g.W.CloudChest.on, 400, 10));
			g.Wait(3);
			var p = g.W.Main.gameCamera.WorldToScreenPoint(g.W.CloudChest.transform.position);
			g.Do($"tap {p.x:0} {p.y:0}");
		}
		// Seventeen minutes of game time.
		g.Wait(17 * 60);
		Assert.False(g.W.CloudChest.on);   // the first launch waits 18 to 20 minutes
		TapChest();
		Assert.True(g.On(UI + "VideoWindow"));
		Assert.False(g.W.CloudChest.on);
		g.Click(UI + "VideoWindow/No");
		// Declining adds one to the stored count of closed videos.
		Assert.Equal(1, g.Stored<int>("adCloseDougaTimes"));
		g.Wait(500);   // the next one comes 8.5 to 11.5 minutes later
		Assert.False(g.W.CloudChest.on);
		TapChest();
		g.Click(UI + "VideoWindow/Yes");
		// Accepting plays a rewarded ad, which the log marks as such.
		Assert.Contains("[ad] show default (rewarded)", g.Log.ToString());
		Assert.True(g.On(UI + "RewardWindow"));
		Assert.Equal(L.g("クリスタル獲得！"), g.Text(UI + "RewardWindow/Title"));
		g.Click(UI + "RewardWindow/OK");
		// One crystal and one watched video are stored.
		Assert.Equal(1, g.Stored<int>("crystal"));
		Assert.Equal(1, g.Stored<int>("adDougaTimes"));
	}

	[Fact]
	public void Job11_OfflineBonus_OnStartAndResume()
	{
		// Two hours away. Skill slot 1 is stored in state 2 with zero time left, and skill 6 is
		// learned.
		using var g = Game.Start(save: new { saveTime = (double)(Now - 7200), heroSkillLV = Game.SkillLv((6, 1)), skillOn = new[] { 2, 0, 0, 0 }, skillTime = new float[4] });
		// 2 h away: best-floor coin * 6.5 * (0.05 + 2)
		double c = g.W.Floors.getCoin(1, 0, false, false) * 6.5 * 2.05;
		Assert.True(g.On(UI + "RewardWindow"));
		Assert.Equal(L.g("[0]コインを獲得しました！").Replace("[0]", L.Tani(c)), g.Text(UI + "RewardWindow/Text"));
		Assert.True(g.Button(UI + "Skills/Skill1").interactable);   // 90 % of 2 h credited to the 600 s cooldown
		g.Click(UI + "RewardWindow/OK");
		g.Wait(1);
		// The HUD shows whole coins, so 133.25 appears as 133.
		Assert.Equal(System.Math.Floor(c), g.Coins);
		g.Do("pause");
		// Written while paused. Seed moves the file's write time forward so the save is reread on
		// resume.
		g.Seed(new { saveTime = (double)(Now - 3600) });
		g.Do("resume");
		Assert.True(g.On(UI + "RewardWindow"));
		// One hour gives the factor 0.05 + 1 = 1.05, so 133.25 becomes 133.25 / 2.05 * 1.05 =
		// 68.25.
		Assert.Equal(L.g("[0]コインを獲得しました！").Replace("[0]", L.Tani(c / 2.05 * 1.05)), g.Text(UI + "RewardWindow/Text"));
		g.Do("pause", "resume");   // back at once: under 12 minutes gives nothing
		g.Click(UI + "RewardWindow/OK");
		// Once the window is closed, a quick pause and resume leaves it closed.
		g.Do("pause", "resume");
		Assert.False(g.On(UI + "RewardWindow"));
	}

	[Fact]
	public void Job12_SaveAndRestore_DelayedLevelSave_QuitSave()
	{
		// 500 coins seeded.
		using var g = Game.Start(save: new { coin = 500.0 });
		g.Click(UI + "Bottom/HeroButton");
		g.Click(Hero + "Row#0/LvUp");
		g.Click(UI + "MainList/Close");
		g.Wait(2.5f);   // the level and the coins are written 2 s after the purchase
		g.Open();       // killed, not quit
		Assert.Equal(2, g.W.Parame.heroSkillLV[0]);
		// 500 - 3: the first hero level-up costs 3 coins.
		Assert.Equal(497, g.Coins);
		Assert.Equal("0/5", g.Text(UI + "Top/Heroes"));
		// Two heroes, then 1 s so they are on the field before the save.
		g.Do(Tap0, Tap0, "wait 1");
		// Sorted by x so the units before and after the relaunch pair up by position.
		var before = Units().Where(m => m.on).OrderBy(m => m.transform.position.x).ToArray();
		// The next level's cost is read before the purchase, to check the coins after it.
		double cost = g.W.Parame.getSkillParame(0).coinNextCost;
		g.Click(UI + "Bottom/HeroButton");
		g.Click(Hero + "Row#0/LvUp");
		g.Do("quit");   // at once: the quit saves the level with the coins
		// Only 0.8 s of start-up, so the restored units have moved little; below they may stand up
		// to 30 to the left of where they were.
		g.Open(wait: 0.8f);
		Assert.Equal("2/5", g.Text(UI + "Top/Heroes"));
		var after = Units().Where(m => m.on).OrderBy(m => m.transform.position.x).ToArray();
		// The same ids, floors and hit points come back.
		Assert.Equal(before.Select(m => (m.myID, m.currentFloorNum, m.hp)), after.Select(m => (m.myID, m.currentFloorNum, m.hp)));
		Assert.InRange(after[0].transform.position.x - before[0].transform.position.x, -30, 0);
		Assert.Equal(3, g.W.Parame.heroSkillLV[0]);
		Assert.Equal(497 - cost, g.Coins);
	}

	[Fact]
	public void Job13_Options_TogglesSavedWindowsNavigationTapsBlocked()
	{
		// Seeded lifetime figures for the info window.
		using var g = Game.Start(save: new { coinRuikei = 123456.0, coinRuikeiSum = 1e6, playTime = 3725f, playTimeSum = 7200f, enemyDeadTimes = new double[] { 40, 2 },
			enemyDropItemInfo = new[] { 0, 1 }, enemyDropItemGetInfo = new[] { 0, 1 }, enemyDropItemGetSum = 3, heroMakeSum = 10, bestFloorSum = 30, resetTimes = 2 });
		const string o = UI + "OptionBack/";
		// the info window's figure after a label: its line is "　label　figure"
		string Info(string key) => g.Text(o + "Info/Text").Split('\n').Single(l => l.StartsWith("　" + L.g(key) + "　")).Substring(L.g(key).Length + 2);
		g.Click(UI + "OptionButton");
		Assert.True(g.On(o + "Option"));
		// Opening the options logs the start of a full save.
		Assert.Contains("allSave START", g.Log.ToString());
		// Taps are ignored while the options are open; the hero count stays 0/5.
		g.Do(Tap0);
		Assert.Equal("0/5", g.Text(UI + "Top/Heroes"));
		g.Click(o + "Option/BGM");
		g.Click(o + "Option/SE");
		Assert.False(g.Find("game/Sound/BGMSource").GetComponent<AudioSource>().enabled);
		Assert.False(g.Find("game/Sound/SESource").GetComponent<AudioSource>().enabled);
		// The switched-off SE button is tinted to red 0.85.
		Assert.Equal(0.85f, g.Find(o + "Option/SE").GetComponent<Image>().color.r, 3);
		g.NewLog();
		g.Click(o + "Option/InfoButton");
		Assert.DoesNotContain("[se]", g.NewLog());   // SE off
		Assert.True(g.On(o + "Info") && !g.On(o + "Option"));
		// The info text is read after 0.6 s.
		g.Wait(0.6f);
		Assert.StartsWith(L.g("今回"), g.Text(o + "Info/Text"));
		// 123456 in the Japanese format; 40 + 2 kills; 1e6 + 123456 lifetime coins; 10 heroes;
		// floor 30; 3 + 1 items; 2 resets.
		Assert.Equal(new[] { "12万3456", "42", "112万3456", "10", "30", "4", "2" },
			new[] { "コイン", "モンスター時間", "累計コイン", "召喚した勇者", "最上階", "獲得アイテム", "別世界" }.Select(Info));
		Assert.Matches("^1:02:0[5-9]$", Info("プレイ時間"));      // 3725 s and this start's few seconds
		Assert.Matches("^3:02:0[5-9]$", Info("累計プレイ時間"));
		g.Click(o + "OK");
		Assert.True(g.On(o + "Option") && !g.On(o + "Info"));
		g.Click(o + "Option/CreditButton");
		Assert.True(g.On(o + "Credit"));
		g.Click(o + "OK");
		g.Click(o + "Option/SupportButton");
		Assert.True(g.On(o + "Support"));
		g.Click(o + "OK");
		Assert.True(g.On(o + "Option"));
		g.Click(o + "OK");
		Assert.False(g.On(UI + "OptionBack"));
		g.Do(Tap0);
		Assert.Equal("1/5", g.Text(UI + "Top/Heroes"));
		g.Do(Tap0, Tap0, Tap0, Tap0, Tap0, Tap0, "wait 5", "quit");   // 7 taps: 5 heroes, 2 refused at the limit; saves 5 s apart
		g.Open();
		Assert.False(g.Find("game/Sound/BGMSource").GetComponent<AudioSource>().enabled);
		Assert.False(g.Find("game/Sound/SESource").GetComponent<AudioSource>().enabled);
		g.Click(UI + "OptionButton");
		g.Click(o + "Option/InfoButton");
		g.Wait(0.6f);
		// 10 seeded plus the 5 made in this run.
		Assert.Equal("15", Info("召喚した勇者"));   // neither the refused taps nor the 5 heroes restored count
	}

	[Fact]
	public void Job14_NewWorld_ResetKeepsItemsAndCrystals()
	{
		// Item slot 0 holds item 25 at level 1; the other slots are -1.
		var items = Enumerable.Repeat(-1, 150).ToArray(); items[0] = 25;
		var lv = new int[150]; lv[25] = 1;
		// Hero level 500 with skill 9 learned, so the new-world row can be bought; 12 spawns have
		// been counted so far.
		using var g = Game.Start(save: new { coin = 2e13, crystal = 7, bestFloor = 30, heroSkillLV = Game.SkillLv((0, 500), (9, 1)), getItemID = items, itemIDLV = lv, enemyMakeTimes = new double[] { 12 } });
		g.Click(UI + "Bottom/HeroButton");
		// Scrolls to the bottom of the list, where the row is found by its name.
		for (int i = 0; i < 6; i++) g.Do("drag 400 50 400 350 0.3");
		g.Wait(1);
		g.Click(Row(g, Hero, L.g("別世界")) + "/LvUp");
		Assert.True(g.On(UI + "YesNoWindow"));
		Assert.Equal(L.g("新しいダンジョンに移動する"), g.Text(UI + "YesNoWindow/Title"));
		g.Click(UI + "YesNoWindow/Yes");
		g.Wait(2);
		Assert.False(g.On(UI + "YesNoWindow"));
		// The new world starts at 0 coins, best floor 1 and hero level 1, and counts one reset.
		Assert.Equal(0, g.Coins);
		Assert.Equal("1", g.Text(UI + "Top/BestFloor"));
		Assert.Equal(1, g.W.Parame.heroSkillLV[0]);
		Assert.Equal(1, g.W.Params.resetTimes);
		Assert.Equal(1, g.Stored<int>("resetTimes"));
		Assert.Equal(30, g.Stored<int>("bestFloorSum"));   // lifetime best floor
		// The lifetime spawn figure includes the 12 from before, while this world's count is below
		// 12.
		Assert.True(g.Stored<double[]>("enemyMakeTimesSum")[0] >= 12 && g.W.Floors.enemyMakeTimes[0] < 12);   // lifetime spawns
		Assert.Equal(7, g.Stored<int>("crystal"));
		Assert.Equal(25, g.W.Items.getItemID[0]);
		Assert.True(g.W.Parame.lvMy[0] == 1 && g.Stored<int[]>("lvMy")[0] == 1);   // item 25: a free level for the first soldier type, saved
		Assert.True(g.Button(UI + "Bottom/ShopButton").interactable);
		g.Wait(10);
		g.W.Params.skillReset();   // the next new world (as YesNoWindow/Yes) shows the start picture again before it fades
		g.Wait(0.3f);
		// The start picture is fully opaque 0.3 s after the reset.
		Assert.Equal(1f, g.W.Camera.startAnimeSP.color.a);
	}

	[Fact]
	public void Job15_SealAndAutoSeal()
	{
		// Best floor 70 with seal level 4 gives 40 sealed floors; level 5 gives 50.
		using var g = Game.Start(save: new { coin = 1e15, bestFloor = 70, heroSkillLV = Game.SkillLv((1, 1), (2, 4)) });
		Assert.Equal("40", g.Text(UI + "Top/Sealed"));
		Assert.Equal(40, g.W.Floors.activeFloorMin);
		g.Click(UI + "Bottom/HeroButton");
		Assert.Equal("? ? ? ?", g.Text(Hero + "Row#3/Name"));   // auto seal shows from seal level 5
		g.Click(Hero + "Row#2/LvUp");
		Assert.Equal("50", g.Text(UI + "Top/Sealed"));
		Assert.Equal(L.g("モンスター自動封印"), g.Text(Hero + "Row#3/Name"));
		g.Click(Hero + "Row#3/LvUp");
		Assert.Equal("57", g.Text(UI + "Top/Sealed"));   // 70 open floors - 13
		g.Click(UI + "MainList/Close");
		// A tap aims at a sealed floor, so it is refused: 0 of 7 heroes.
		g.Do(Tap0);
		Assert.Equal("0/7", g.Text(UI + "Top/Heroes"));
		Assert.Equal(L.g("封印した階には召喚できませ！"), g.Text(UI + "Warning"));
		// The relaunch raises the figures to the end of the floor data; the scene must build
		// without an exception, and floor index 1199 must exist.
		g.Open(save: new { bestFloor = 1200, heroSkillLV = Game.SkillLv((1, 1), (2, 117)) });   // floors up to the last in the data
		Assert.DoesNotContain("[exception]", g.Log.ToString());
		Assert.NotNull(g.W.Floors.getFloor(1199));
	}

	[Fact]
	public void Job16_CameraDrag_InertiaLimitsParallaxSky()
	{
		// Best floor 30; the camera starts at y 70.
		using var g = Game.Start(save: new { bestFloor = 30 });
		var cam = g.W.Camera.transform;
		Assert.Equal(70, cam.position.y, 3);
		// A 300-pixel drag in 0.3 s leaves the camera between y 300 and 400.
		g.Do("drag 400 900 400 600 0.3");
		float y1 = cam.position.y;
		Assert.InRange(y1, 300, 400);
		g.Wait(1);
		float y2 = cam.position.y;
		Assert.True(y2 > y1 + 20);   // inertia
		g.Wait(1);
		// The hill moves 0.38 per camera unit. For example, a camera at 1070 puts it at -60 + 1000
		// * 0.38 = 320.
		Assert.Equal(-60 + (cam.position.y - 70) * 0.38f, g.Find("game/Background/Hill1").transform.position.y, 2);
		// The sky's red falls by 1 per 100000 units of height, and the sky follows the camera.
		Assert.Equal(1 - (cam.position.y - 70) / 100000, g.Find("game/Background/Sky").GetComponent<SpriteRenderer>().color.r, 3);
		Assert.Equal(cam.position.y, g.Find("game/Background/Sky").transform.position.y, 3);
		Assert.Equal(600 + cam.position.y, g.Find("game/Background/Fog").transform.position.y, 2);
		// Fifteen long drags reach the top limit.
		for (int i = 0; i < 15; i++) g.Do("drag 400 1100 400 100 0.2");
		g.Wait(2);
		// 30 * 128 = 3840.
		Assert.Equal(30 * 128, cam.position.y, 3);   // up to the best floor
		Assert.All(g.Find("game/Background").transform.Cast<Transform>().Where(t => t.name == "Cloud"),
			c => Assert.InRange(c.position.y, cam.position.y - 920, cam.position.y + 920));   // clouds come back around the view
		var clouds = g.W.Camera.kumo.Select(c => c.GetComponent<SpriteRenderer>().sprite).ToArray();
		Assert.All(clouds, c => Assert.Contains(c, g.W.Camera.kumoSP));
		Assert.NotEqual(g.W.Camera.kumoSP, clouds);   // each cloud takes a random picture
		// Fifteen drags the other way bring the camera back to its start, y 70.
		for (int i = 0; i < 15; i++) g.Do("drag 400 100 400 1100 0.2");
		g.Wait(2);
		Assert.Equal(70, cam.position.y, 3);
	}

	[Fact]
	public void Job17_ListScroll_RecycledRows()
	{
		using var g = Game.Start();
		g.Click(UI + "Bottom/HeroButton");
		var sc = g.W.MainUI.heroList.GetComponent<UIScroll>();
		// Five rows show list ids 0 to 4.
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, sc.getContentListID());
		g.Do("drag 400 50 400 350 0.3", "wait 1");
		var ids = sc.getContentListID();
		Assert.Contains(5, ids);
		int r = System.Array.IndexOf(ids, 5);
		Assert.Equal(L.g("育成速度"), g.Text(Hero + "Row#" + r + "/Name"));   // row 5 shows skill 4
		// There are still five row objects after the scroll, so rows are reused for new ids.
		Assert.Equal(5, g.Find(Hero).transform.childCount);
		for (int i = 0; i < 6; i++) g.Do("drag 400 50 400 350 0.3");
		g.Wait(1);
		// The list ends at id 12, thirteen entries in all.
		Assert.Equal(12, sc.getContentListID().Max());
		// 140 * 12 - 300 + 120 + 20 = 1520.
		Assert.Equal(140 * 12 - 300 + 120 + 20, sc.contentViewRT.localPosition.y, 1);   // the bottom limit
		for (int i = 0; i < 8; i++) g.Do("drag 400 350 400 50 0.3");
		g.Wait(1);
		// The top limit is -100.
		Assert.Equal(-100, sc.contentViewRT.localPosition.y, 1);
		Assert.Contains(0, sc.getContentListID());
		Assert.Equal(L.g("勇者"), g.Text(Hero + "Row#" + System.Array.IndexOf(sc.getContentListID(), 0) + "/Name"));
		// a flick moves at most one row a frame, so the recycled rows keep their places
		g.Do("drag 400 10 400 380 0.016", "drag 400 10 400 380 0.016", "wait 2");
		// Each active row i must sit at -140 times its id; id 3 sits at -420.
		Assert.All(sc.getContentListID().Select((id, i) => (id, g.Find(Hero + "Row#" + i))), x =>
			Assert.True(x.Item2.activeSelf && x.Item2.transform.localPosition.y == -140 * x.id));   // each list id in its own place
	}

	[Fact]
	public void Job18_Sharing_UrlsAndFirstShareReward()
	{
		using var g = Game.Start();
		const string s = UI + "OptionBack/Support/";
		g.Click(UI + "OptionButton");
		g.Click(UI + "OptionBack/Option/SupportButton");
		g.Click(s + "Twitter");
		// The first share button opens the app-scheme URL first.
		Assert.Contains("[url] twitter://post?message=", g.Log.ToString());
		g.Wait(3.5f);   // no app: the web intent follows
		Assert.Contains("[url] https://twitter.com/intent/tweet?", g.Log.ToString());
		Application.platform = RuntimePlatform.IPhonePlayer;
		// NewLog clears the log, so the split below sees only this click's URL.
		g.NewLog();
		g.Click(s + "Twitter");
		// The text after message= is URL-decoded as UTF-8 and compared to the title line.
		Assert.StartsWith(L.g("勇者の塔") + "\n[Android]", System.Web.HttpUtility.UrlDecode(g.NewLog().Split("message=")[1], System.Text.Encoding.UTF8));
		// Application.platform is static, so it is set back before the fixture goes on.
		Application.platform = RuntimePlatform.Android;
		g.Wait(3.5f);
		// The reward shows after a pause and resume: 5 crystals for this share.
		g.Do("pause", "resume");
		Assert.Equal(5, g.Stored<int>("crystal"));
		g.Click(s + "Twitter");
		g.Do("pause", "resume");
		Assert.Equal(5, g.Stored<int>("crystal"));   // only the first share of a kind pays
		g.Click(s + "Facebook");
		Assert.Contains("[url] http://www.facebook.com/sharer.php?u=", g.Log.ToString());
		g.Do("pause", "resume");
		// The second button's first share adds 5 more, making 10.
		Assert.Equal(10, g.Stored<int>("crystal"));
		g.Click(s + "LINE");
		Assert.Contains("[url] line://msg/text/", g.Log.ToString());
		g.Do("pause", "resume");
		g.Click(s + "Review");
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=", g.Log.ToString());
		g.Do("pause", "resume");
		// Two more first shares bring the total to 20.
		Assert.Equal(20, g.Stored<int>("crystal"));
		// Share counts per button: the first button twice, each of the others once.
		Assert.Equal(new[] { 2, 1, 1, 1 }, g.Stored<int[]>("snsTimes"));
		g.Open("en");
		Assert.Null(g.Find(s + "LINE"));   // LINE only in Japanese
	}

	[Fact]
	public void Job19_Tutorial_BubblesAndLockedButtons()
	{
		using var g = Game.Start();
		Assert.Equal(L.g("[0]へようこそ！").Replace("[0]", " " + L.g("勇者の塔") + " "), g.Text(UI + "Tutorial/Text"));
		Assert.False(g.Button(UI + "Bottom/ItemButton").interactable);
		Assert.False(g.Button(UI + "Bottom/ShopButton").interactable);
		// Two heroes, then up to 60 s for floor 2 to open.
		g.Do(Tap0, Tap0);
		Assert.True(g.WaitFor(() => g.W.Floors.activeFloorMax > 1, 60));
		Assert.Equal(L.g("勇者をレベルアップしよう！"), g.Text(UI + "Tutorial/Text"));
		Assert.False(g.Button(UI + "Bottom/ShopButton").interactable);
		// Reopened with 16 coins and hero level 2, so the bubble moves on to the soldier step.
		g.Open(save: new { bestFloor = 2, coin = 16.0, heroSkillLV = Game.SkillLv((0, 2)) });
		var bubble = g.Find(UI + "Tutorial").transform;
		Assert.Equal(L.g("兵士を獲得しよう！"), g.Text(UI + "Tutorial/Text"));
		Assert.True(bubble.position.x > 0);
		g.Click(UI + "Bottom/HeroButton");
		g.Click(Hero + "Row#0/LvUp");   // under 15 coins the bubble goes off screen
		g.Click(UI + "MainList/Close");
		g.Wait(0.1f);
		Assert.True(bubble.position.x < 0);
		// Keeps tapping every 0.2 s until the coins reach 15 again.
		Assert.True(g.WaitFor(() => { g.Do(Tap0); return g.W.Params.coinIsUP(15); }, 60, 0.2f));
		g.Wait(0.1f);
		Assert.True(bubble.position.x > 0);   // and comes back with them
		// After one reset the tutorial is gone and every bottom button is enabled.
		g.Open(save: new { resetTimes = 1 });
		Assert.Null(g.Find(UI + "Tutorial"));
		Assert.True(g.Button(UI + "Bottom/ItemButton").interactable);
		Assert.True(g.Button(UI + "Bottom/ShopButton").interactable);
	}

	[Fact]
	public void Job20_Ads_IconAreaTabletInterstitialOnListClose()
	{
		using var g = Game.Start();
		const string icon = UI + "IconAd";
		Assert.True(g.On(icon));   // the web view could not tell the device: not a tablet
		g.Click(UI + "Bottom/HeroButton");
		Assert.False(g.On(icon));
		g.Click(UI + "MainList/Close");
		Assert.True(g.On(icon));
		g.Click(UI + "OptionButton");
		Assert.False(g.On(icon));
		g.Click(UI + "OptionBack/OK");
		Assert.True(g.On(icon));
		Assert.Equal(0, g.Ads);   // offline defaults: no interstitials
		g.Offline();
		g.W.Ads.setServerInfo(0, 2, 0, 1, 10, 100);   // as the server answers: every 2nd list close, 10 s apart
		g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton");   // close 2
		Assert.Equal(1, g.Ads);
		g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton");   // close 3
		g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton");   // close 4, held off
		Assert.Equal(1, g.Ads);
		// Ten seconds lifts the hold-off, so close 6 shows the second ad.
		g.Wait(10);
		g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton");   // close 5
		g.Click(UI + "Bottom/SoldierButton"); g.Click(UI + "MainList/Close");  // close 6
		Assert.Equal(2, g.Ads);
		// With the tablet flag set, the icon ad stays hidden after the list closes.
		g.W.Ads.setTablet("tb");
		g.Click(UI + "Bottom/HeroButton"); g.Click(UI + "Bottom/HeroButton");
		Assert.False(g.On(icon));   // no icon ads on a tablet
	}

	[Fact]
	public void Job21_NumbersAndLookups_SevenLanguages()
	{
		// Each language code maps to a country index; "zh" maps to 2, and "fr" gets 1 like
		// English.
		var langs = new[] { ("ja", 0), ("en", 1), ("zh-cn", 2), ("zh-tw", 3), ("ko", 4), ("es", 5), ("id", 6), ("zh", 2), ("fr", 1) };
		// One fixture is reopened for each language, and each Open replaces the scene.
		using var g = new Game();
		foreach (var (lang, n) in langs)
		{
			g.Open(lang, save: new { coin = 123456.0 });
			Assert.Equal(n, L.getContry());
			var row = g.W.L.loc.sheets[0].list.First(p => p.key == "コイン");
			// The row's text in the column that matches the index must be the label shown.
			Assert.Equal(new[] { row.jp, row.en, row.zh, row.zhtw, row.ko, row.es, row.id }[n], g.Text(UI + "Top/CoinLabel"));
			g.Wait(1);
			// 123456 in the Japanese format for index 0 and the K format for every other language.
			Assert.Equal(n == 0 ? "12万3456" : "123K456", g.Text(UI + "Top/Coin"));
		}
	}

	[Fact]
	public void Job22_CountersEase_AlertIcons()
	{
		// Only 0.6 s of start-up, so the coin counter still reads 0.
		using var g = Game.Start(save: new { coin = 1000.0, crystal = 7 }, wait: 0.6f);
		var seen = new System.Collections.Generic.List<string>();
		// Ninety frames of 1/60 s, keeping only the values that changed.
		for (int i = 0; i < 90; i++) { g.Wait(1 / 60f); var t = g.Text(UI + "Top/Coin"); if (seen.Count == 0 || seen[^1] != t) seen.Add(t); }
		// Each value cuts the gap left to 1000 to about 0.3 of the one before: 299, 89, 26, 7, 2.
		Assert.Equal(new[] { "0", "701", "911", "974", "993", "998", "1000" }, seen);
		Assert.Equal("7", g.Text("CrystalBack/Crystal"));
		g.Wait(1.2f);
		Assert.True(g.On(UI + "Bottom/HeroButton/Alert"));
		Assert.True(g.On(UI + "Bottom/SoldierButton/Alert"));
		g.Click(UI + "Bottom/HeroButton");
		g.Click(Hero + "Row#1/LvUp");   // skill 1 for all 1000 coins
		g.Wait(1.2f);
		// With no coins left, both alert icons go off.
		Assert.False(g.On(UI + "Bottom/HeroButton/Alert"));
		Assert.False(g.On(UI + "Bottom/SoldierButton/Alert"));
		Assert.Equal("0", g.Text(UI + "Top/Coin"));
	}

	[Fact]
	public void Job23_SceneComponents()
	{
		// Floor 1 carries an item, so an enemy with the drop mark appears early.
		var marks = new int[300]; marks[0] = 1;
		using var g = Game.Start(save: new { coin = 1000.0, enemyDropItemInfo = marks });
		// The test button logs its down, up and click events.
		g.Click(UI + "TestButton");
		Assert.Contains("PointerDown:", g.Log.ToString());
		Assert.Contains("PointerUp:", g.Log.ToString());
		Assert.Contains("PointerClick:", g.Log.ToString());
		g.Wait(1.2f);
		g.Click(UI + "Bottom/HeroButton/Alert");   // NoTouchHantei passes the press to the button under it
		Assert.True(g.On(UI + "MainList/HeroList"));
		// A point over the open list counts as over the UI; after the list closes it no longer
		// does.
		Assert.True(UIMouseOverHantei.IsMouseOver(new Vector3(400, 100)));
		Assert.False(UIMouseOverHantei.IsMouseOver(new Vector3(400, 600)));
		g.Click(UI + "MainList/Close");
		Assert.False(UIMouseOverHantei.IsMouseOver(new Vector3(400, 100)));
		var kit = g.Find("game/Store").GetComponent<StoreKitEventListener>();
		// Each new trace line goes on top, so b comes before a.
		kit.trace("a"); kit.trace("b");
		Assert.Equal("b\na\n", g.Text(UI + "StoreLog"));
		// The item carrier's mark hops up to 7 above its rest and back.
		var drop = GameObject.Find("enemyObj").transform.Cast<Transform>().Select(e => e.Find("dropItem(Clone)")).First(d => d != null);
		// 60 samples, 1/30 s apart, cover two seconds.
		var ys = Enumerable.Range(0, 60).Select(i => { g.Wait(1 / 30f); return drop.localPosition.y; }).ToArray();
		// A rise of 3 to 7 from the lowest to the highest sample, with 0.01 to spare for float
		// error.
		Assert.InRange(ys.Max() - ys.Min(), 3, 7.01f);
		// Summon and warp effects play where the unit appears, then leave the screen.
		g.Do(Tap0);
		var syo = g.Find("game/Effects/Syoukan1").transform;
		// Right after the tap the effect is near the bottom of the view; 0.4 s later it is at x
		// -1000.
		Assert.InRange(syo.position.y, 0, 100);
		g.Wait(0.4f);
		Assert.Equal(-1000, syo.position.x);
	}
}
