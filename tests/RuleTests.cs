// The rules, branches and error paths the jobs rest on; expected values worked by hand from the code's
// formulas and comments (related cases grouped).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void ParameMane_HeroStatsAndCosts()
	{
		using var g = Game.Start();
		var p = g.W.Parame;
		var h = p.getHeroLvUpStat(1, true);
		// lv 1: atkHpBairitu 1 + 1*2*0.5*0.45 = 1.45; hp (3+0.0276+1)*(1+1.45*0.46)+2-4; atk 1.0252*(1+1.45*0.45)
		Assert.Equal(4.0276 * 1.667 - 2, h.hp, 6);
		Assert.Equal(1.0252 * 1.6525, h.atk, 6);
		Assert.Equal(100f, h.speed);
		// cost: pw of lv 2 (hp 10.3043, atk 4.6339) = 7.1856, * bairitu 1 - 4 = 3.19
		Assert.Equal(3, h.coinNextCost);
		Assert.Equal(178, p.getHeroLvUpStat(14, true).coinNextCost);      // bairitu 1.3+(5/10)*0.45 = 1.525: pw 119.433*1.525-4
		Assert.Equal(130f, p.getHeroLvUpStat(400, true).speed);           // 100+40 = 140 > 120: 140*0.5+60
		Assert.Equal(167.5f, p.getHeroLvUpStat(2000, true).speed);        // 300 -> 210 -> 175 -> 167.5
		// item 21 lowers the cost, item 3 raises the speed by their values in %, skill 5 (10 % a level) hp and attack
		g.W.Items.itemIDLV[21] = 1; g.W.Items.itemIDLV[3] = 1;
		p.heroSkillLV[5] = 1;
		var h2 = p.getHeroLvUpStat(14, true);
		Assert.Equal(Math.Floor(178.136185 * (1 - g.W.Items.getPara(21) * 0.01f)), h2.coinNextCost);
		Assert.Equal(101 * (1 + g.W.Items.getPara(3) * 0.01f), h2.speed, 3);   // 100 + 14/10 (integer division)
		Assert.Equal(p.getHeroLvUpStat(1, true).hp, h.hp * 1.1, 5);
	}

	[Fact]
	public void ParameMane_SoldierStatsAndCosts()
	{
		using var g = Game.Start();
		var p = g.W.Parame;
		var d = p.dataMy.param[0];
		// Level 0 is priced as level 1 (bairitu 1), level 1 with bairitu 0.9; both have the level-1 stats.
		double pw = ((d.Hp + 0.0082 + 4) * (1 + 1.025 * 0.388) + 2) * 0.45 + ((d.Atk + 0.006 + 4) * (1 + 1.025 * 0.365) + 2) * 0.55;
		var s0 = p.getMyLvUpStat(d, 0, true);
		Assert.Equal(Math.Floor(d.CoinP1 * pw + d.CoinP2), s0.coinNextCost);
		Assert.Equal(15, s0.coinNextCost);   // the tutorial's 15 coins
		Assert.Equal(Math.Floor(d.CoinP1 * 0.9 * pw + d.CoinP2), p.getMyLvUpStat(d, 1, true).coinNextCost);
		Assert.Equal(d.Hp + 20, s0.hp, 6);
		Assert.Equal(d.Atk + 15, s0.atk, 6);
		Assert.Equal(d.Speed, s0.speed);
		Assert.Equal(d.AddTime, s0.addTime);
		var s100 = p.getMyLvUpStat(d, 100, true);   // floor(100/15+0.05) = 6
		Assert.Equal(d.Speed + 6, s100.speed);
		Assert.Equal(Math.Max(d.AddTime - 0.6, d.AddTime * 0.9), s100.addTime, 4);
		Assert.Equal(d.AddTime * 0.9, p.getMyLvUpStat(d, 200, true).addTime, 4);   // 10 * 0.1 off, capped at 90 %
		// buying: the cost is charged, a type at level 0 is the first not yet unlocked
		g.W.Params.setCoinP(s0.coinNextCost);
		Assert.Equal(0, p.getOnLvMy());
		Assert.True(p.myLvUp(0));
		Assert.False(g.W.Params.coinIsUP(0.5));
		Assert.False(p.myLvUp(0));
		Assert.Equal((1, 1), (p.lvMy[0], p.getOnLvMy()));
		// skill 4 level 1 (2 %) and item 4 shorten the spawn time, item 22 lowers the cost
		p.heroSkillLV[4] = 1; g.W.Items.itemIDLV[4] = 1; g.W.Items.itemIDLV[22] = 1;
		var s = p.getMyLvUpStat(d, 0, true);
		Assert.Equal(d.AddTime * 0.98 * (1 - g.W.Items.getPara(4) * 0.01), s.addTime, 4);
		Assert.Equal(Math.Floor((d.CoinP1 * pw + d.CoinP2) * (1 - g.W.Items.getPara(22) * 0.01f)), s.coinNextCost);
	}

	[Fact]
	public void ParameMane_SkillValuesCostsConditionsAndMaxLevels()
	{
		using var g = Game.Start();
		var p = g.W.Parame;
		SkillParame S(int id, int lv) => p.getSkillParame(id, lv);
		void I1(float[] e, int id, params int[] lv) => Assert.Equal(e, lv.Select(l => (float)Math.Round(S(id, l).i1, 3)));
		Assert.Equal((5f, 1000d), (S(1, 0).i1, S(1, 0).coinNextCost));   // 8^1*500-3000
		Assert.Equal(Math.Pow(8.51, 2) * 500 - 7000, S(1, 1).coinNextCost, 6);
		Assert.Equal((70f, 60f), (S(6, 3).i1, S(6, 3).i2));               // 50+2*10, 50+2*5
		Assert.Equal(100f, S(6, 12).i2);                                  // 50+11*5 capped
		Assert.Equal(Math.Pow(8, 4) * 2000 + 10000, S(6, 3).coinNextCost);
		I1(new[] { 67f, 70f, 72f }, 8, 10, 11, 12);   // +3 a level up to 67 % at 10, then +2 from 70 %
		I1(new[] { 2f, 4.4f, 6.5f }, 3, 1, 7, 20);
		Assert.Equal(500000, S(3, 0).coinNextCost);                       // 28*100+7200+490000
		I1(new[] { 6f, 10f, 15f, 21f }, 4, 3, 7, 17, 32);
		Assert.Equal((10f, 10f, 80000d), (S(5, 1).i1, S(5, 1).i2, S(5, 0).coinNextCost));
		Assert.Equal((0f, 3f), (S(10, 0).i1, S(10, 2).i1));
		Assert.Equal((120f, 1e6), (S(7, 3).i1, S(7, 0).coinNextCost));
		Assert.Equal((55f, 11f), (S(9, 2).i1, S(9, 2).i2));
		Assert.Equal(1e13, S(11, 0).coinNextCost);
		// seal: floors lv*10, condition best floor max(20, 16+lv*10), cost 12 floors' coins of that floor
		Assert.Equal((0f, 20, g.W.Floors.getCoin(20, 0, false, false) * 12), (S(2, 0).i1, S(2, 0).zyoukeni1, S(2, 0).coinNextCost));
		Assert.Equal((10f, 26), (S(2, 1).i1, S(2, 1).zyoukeni1));
		Assert.Equal((13f, g.W.Floors.getCoin(90, 0, false, false) * 12), (S(12, 1).i1, S(12, 1).coinNextCost));   // 66+5+19
		// unlock conditions at level 0 (hero level or best floor) and the max levels
		Assert.Equal(new[] { 50, 30, 70, 100, 400, 500, 66 }, new[] { 3, 6, 7, 8, 9, 11, 12 }.Select(i => S(i, 0).zyoukeni1));
		Assert.Equal(new[] { 6, 7, 31, 53, 17, 0, 0 }, new[] { 2, 12, 3, 4, 8, 1, 6 }.Select(i => S(i, 1).maxlv));
		Assert.Equal(0, S(6, 1).zyoukeni1);   // no condition once learned
	}

	[Fact]
	public void ParameMane_SkillCacheLevelUpUnlockRefreshAndConditions()
	{
		using var g = Game.Start(save: new { coin = 1e15, heroSkillLV = Game.SkillLv((2, 5)) });
		var p = g.W.Parame;
		Assert.Same(p.getSkillParame(1), p.getSkillParame(1));
		Assert.Same(p.getSkillParame(1, 1), p.getSkillParame(1, 1));
		Assert.NotSame(p.getSkillParame(1), p.getSkillParame(1, 0, true));
		Assert.Equal(1, p.getSkillParame(1, 1).lv);
		Assert.Equal(5, p.getSkillParame(2, 1).lv);   // at its cap (maxlv 6) the next level is the cached current one
		// names stay hidden until the skill before is learned; learning it rebuilds the next one
		Assert.Equal("? ? ? ?", p.getSkillParame(2).name);
		Assert.Equal(1, p.heroSkillLVUP(1));   // charges its 1000 coins
		Assert.True(g.W.Params.coinIsUP(1e15 - 1000) && !g.W.Params.coinIsUP(1e15 - 999));
		Assert.Equal(L.g("モンスター封印"), p.getSkillParame(2).name);
		Assert.Equal(L.g("モンスター自動封印"), p.getSkillParame(12).name);   // seal above level 4
		Assert.Equal("? ? ? ?", p.getSkillParame(10).name);
		p.heroSkillLVUP(4); p.heroSkillLVUP(5);
		Assert.Equal(L.g("名声"), p.getSkillParame(10).name);   // 5 unlocks 10, not 6
		Assert.Equal("? ? ? ?", p.getSkillParame(11).name);
		p.heroSkillLVUP(9);
		Assert.Equal(L.g("別世界"), p.getSkillParame(11).name);
		Assert.Equal(2, p.heroSkillLVUP(1));
		// conditions: best floor for 2 and 12, hero level for 3, 6-9 and 11, none for the others
		Assert.False(p.skillZyouken(p.getSkillParame(2)));   // needs best floor 16+5*10 = 66 at level 5
		g.W.Units.bestFloor = 66;
		Assert.True(p.skillZyouken(p.getSkillParame(2)));
		Assert.True(p.skillZyouken(p.getSkillParame(12)));
		Assert.False(p.skillZyouken(p.getSkillParame(3)));
		p.heroSkillLV[0] = 50;
		Assert.True(p.skillZyouken(p.getSkillParame(3)));
		Assert.False(p.skillZyouken(p.getSkillParame(7)));
		Assert.True(p.skillZyouken(p.getSkillParame(4)));
		// a level up is refused (-1) when the coins don't cover it
		using var poor = Game.Start();
		Assert.Equal(-1, poor.W.Parame.heroSkillLVUP(1));
		Assert.Equal(-1, poor.W.Parame.heroSkillLVUP(0));
		Assert.Equal(new[] { 1, 0 }, poor.W.Parame.heroSkillLV.Take(2));
	}

	[Fact]
	public void L_TaniAndTaniA_JapaneseAndEnglishUnits()
	{
		using var g = Game.Start("ja", wait: 0);
		Assert.Equal(new[] { "9876", "5万", "12万3456", "1億2345万", "1億" }, new[] { 9876.5, 50000, 123456, 123456789, 1e8 }.Select(L.Tani));
		Assert.Equal(new[] { 5, 4, 3 }, L.TaniA(345));
		Assert.Equal(new[] { 6, 5, 4, 3, 10, 2, 1 }, L.TaniA(123456));
		Assert.Equal(new[] { 10, 5, 4, 3, 2, 11, 1 }, L.TaniA(123456789));
		// Zero and a zero lower group show as Tani shows them: 0, 5万, 1億.
		Assert.Equal(new[] { new[] { 0 }, new[] { 10, 5 }, new[] { 11, 1 } }, new[] { 0, 50000, 1e8 }.Select(L.TaniA));
		g.Open("en", wait: 0);
		// The English units step by 1000 from the first step on.
		Assert.Equal(new[] { "9876", "10K", "123K456", "12M345K", "1T234B" }, new[] { 9876.5, 10000, 123456, 12345678, 1234567890123 }.Select(L.Tani));
		Assert.Equal(new[] { 6, 5, 4, 10, 3, 2, 1 }, L.TaniA(123456));
		Assert.Equal(new[] { 10, 6, 5, 4, 11, 3, 2, 1 }, L.TaniA(123456789));
		Assert.Equal(new[] { new[] { 10, 0, 5 }, new[] { 12, 1 } }, new[] { 50000, 1e9 }.Select(L.TaniA));   // 50K, 1B
	}

	[Fact]
	public void ES2Load_ArrayLengthsAndDefaults()
	{
		using var g = new Game();
		Application.persistentDataPath = g.Dir;
		ES2.Save(new[] { 3, 4 }, "short"); ES2.Save(new[] { 1, 2, 3, 4, 5, 6, 7 }, "long");
		ES2.Save(new[] { 1.5 }, "d"); ES2.Save(new[] { 2.5f }, "f"); ES2.Save(new[] { true }, "b"); ES2.Save(new[] { "x" }, "s");
		ES2.Save(9, "i");
		Assert.Equal(new[] { 3, 4, 0, 0, 0 }, ES2Load.LoadIntArray(5, "short"));
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, ES2Load.LoadIntArray(5, "long"));
		Assert.Equal(7, ES2Load.LoadIntArray(0, "long").Length);   // 0: the stored array as it is
		Assert.Null(ES2Load.LoadIntArray(0, "none"));
		Assert.Equal(new int[3], ES2Load.LoadIntArray(3, "none"));
		Assert.Equal(new[] { 1.5, 0 }, ES2Load.LoadDoubleArray(2, "d"));
		Assert.Equal(new[] { 2.5f, 0 }, ES2Load.LoadFloatArray(2, "f"));
		Assert.Equal(new[] { true, false }, ES2Load.LoadBoolArray(2, "b"));
		Assert.Equal(new[] { "x", null }, ES2Load.LoadStringArray(2, "s"));   // string slots stay null
		Assert.Equal((9, 7, 1.5f, 2.5, true), (ES2Load.LoadInt(7, "i"), ES2Load.LoadInt(7, "none"), ES2Load.LoadFloat(1.5f, "none"), ES2Load.LoadDouble(2.5, "none"), ES2Load.LoadBool(true, "none")));
		try
		{
			ES2Load.LoadOn(false);   // every loader answers its default
			Assert.Equal((7, 0), (ES2Load.LoadInt(7, "i"), ES2Load.LoadIntArray(2, "short")[0]));
			Assert.Null(ES2Load.LoadIntArray(0, "long"));
		}
		finally { ES2Load.LoadOn(true); }
	}

	[Fact]
	public void KakeraParameMane_ItemPicksLevelsAndValues()
	{
		using var g = Game.Start();
		var k = g.W.Items;
		var item2 = k.dataItem.param[2];
		Assert.Equal(0, k.getItemTimes());
		Assert.Equal(2, k.getItemFromFloorLevel(59).itemID);   // under floor 60: item 2
		var t = k.getItemFromFloorLevel(10);
		Assert.Equal((2, 2), (t.itemID, t.lv));
		Assert.Equal(1, k.getItemTimes());
		Assert.Equal(L.g_item("con2name") + " 2LV", k.getData(0).name);
		// the value sums a series: plusPara a level plus plusPara2 * lv(lv-1)/2
		Assert.Equal(item2.plusPara * 2 + item2.plusPara2, k.getPara(2), 4);
		Assert.Equal("+" + (item2.plusPara * 2 + item2.plusPara2) + item2.prameAfterStr, k.getData(0).prmae);
		Assert.Equal(1, k.getItemFromFloorLevel(70).itemID);   // floors 60-79: item 1 on the first run,
		g.W.Params.resetTimes = 1;
		Assert.Equal(2, k.getItemFromFloorLevel(79).itemID);   // item 2 after a reset
		Assert.Equal(new[] { 2, 1, -1 }, k.getItemID.Take(3));
		Assert.Equal(4, k.itemTimes);
		// From floor 80 the items not at their max are sorted by weight a+(0.5+0.5a)(1+b*0.5*lv), and the pick
		// falls in the first floor*0.0008+0.06 of them.
		var maxed = Enumerable.Range(0, 31).Where(i => k.dataItem.param[i].max != 0).Take(5).ToArray();
		foreach (var i in maxed) k.itemIDLV[i] = k.dataItem.param[i].max;
		for (int n = 0; n < 40; n++)
		{
			int floor = n % 2 == 0 ? 80 : 3000;
			var w = Enumerable.Range(0, 31).Where(i => !maxed.Contains(i)).Select(i => (i, tt: Weight(k, i))).OrderBy(x => x.tt).ToArray();
			float share = Math.Min(0.999f, floor * 0.0008f + 0.06f);
			float limit = w[(int)Math.Ceiling(w.Length * share) - 1].tt;
			int id = k.getItemFromFloorLevel(floor).itemID;
			Assert.DoesNotContain(id, maxed);
			Assert.True(w.First(x => x.i == id).tt <= limit, $"floor {floor}: item {id}");
		}
	}
	static float Weight(KakeraParameMane k, int i) { var d = k.dataItem.param[i]; return d.droprank + (0.5f + d.droprank * 0.5f) * (1f + d.droprank2 * 0.5f * k.itemIDLV[i]); }

	[Fact]
	public void EnemyFloorManager_DropLayouts()
	{
		foreach (var resets in new[] { 0, 1, 20, 3 })
		{
			using var g = Game.Start(save: new { resetTimes = resets }, wait: 1);
			var m = g.W.Floors.enemyDropItemInfo;
			var low = Enumerable.Range(0, 100).Where(i => m[i] == 1).ToArray();
			if (resets == 0) Assert.Equal(new[] { 49, 69, 99 }, low);
			if (resets == 1) Assert.Equal(new[] { 39, 69, 99 }, low);
			if (resets == 20) Assert.True(low.SequenceEqual(new[] { 69, 99 }) || low.SequenceEqual(new[] { 79, 99 }));
			Assert.Subset(new System.Collections.Generic.HashSet<int> { 39, 49, 69, 79, 99 }, low.ToHashSet());
			Assert.Equal(1, m[119] + m[129]);
			Assert.Equal(1, m[149]);
			Assert.Equal(1, m[159] + m[169] + m[179]);
			Assert.Equal(0, Enumerable.Range(100, 1100).Count(i => m[i] == 1 && i % 10 != 9));
			Assert.All(Enumerable.Range(1, 20).Select(n => n * 50 + 149), i => Assert.Equal(1, m[i]));   // 199, 249, ...
			Assert.Equal(new int[m.Length], g.W.Floors.enemyDropItemGetInfo);
			Assert.Equal(m, ES2Load.LoadIntArray(m.Length, "enemyDropItemInfo"));
		}
	}

	[Fact]
	public void EnemyFloorManager_CoinPrices()
	{
		using var g = Game.Start();
		var e = g.W.Floors;
		var f = e.dataFloor.param[49];
		double b = f.BaseCoin * f.BaseCoinSc;
		Assert.Equal(Math.Floor(b * f.CoinSc1), e.getCoin(49, 0));
		Assert.Equal(Math.Floor(b * f.CoinSc2), e.getCoin(49, 1));
		Assert.Equal(Math.Floor(b * f.CoinSc5), e.getCoin(49, 7));   // slots 4 and above use CoinSc5
		Assert.Equal(Math.Floor(b * f.CoinSc1 * 10), e.getCoin(49, 0, true));   // a chest pays 10 times
		e.skillOugonkaOnFunc(2.0);
		Assert.Equal(Math.Floor(b * f.CoinSc1 * 2), e.getCoin(49, 0));
		e.skillOugonkaOffFunc();
		g.W.Items.itemIDLV[5] = 1; e.updateItem();   // item 5: more coins, but not for prices (itemBouns false)
		Assert.Equal(Math.Floor(b * f.CoinSc1 * (1 + g.W.Items.getPara(5) * 0.01f)), e.getCoin(49, 0));
		Assert.Equal(Math.Floor(b * f.CoinSc1), e.getCoin(49, 0, false, false));
		// A kill pays at once when seen, 0.7 s later when off screen.
		g.W.Items.itemIDLV[5] = 0; e.updateItem();
		double c = e.getCoin(3, 0);
		e.deleteEnemy(3, 0, true, false);
		g.Wait(1);
		Assert.Equal(c, g.Coins);
		e.deleteEnemy(3, 0, false, false);
		g.Wait(0.5f);
		Assert.Equal(c, g.Coins);
		g.Wait(0.5f);
		Assert.Equal(2 * c, g.Coins);
		Assert.Equal(2, e.enemyDeadTimes[3]);
	}

	[Fact]
	public void ZikkouSkillManager_StateMachine()
	{
		// Skill 2 (gold rain) was active, with a recovery pending, when saved: loading applies it again; skill 4 is
		// saved ready but locked.
		using var g = Game.Start(save: new { heroSkillLV = Game.SkillLv((6, 1), (7, 1), (8, 1)), skillOn = new[] { 0, 4, 2, 3 }, skillTime = new[] { 0f, 10f, 0f, 0f } });
		var z = g.W.Skills;
		const string sk = "game/UI/Skills/Skill";
		bool Ready(int i) => g.Button(sk + i).interactable;
		var f = g.W.Floors.dataFloor.param[3];
		Assert.Equal(Math.Floor(f.BaseCoin * f.BaseCoinSc * f.CoinSc1 * 2), g.W.Floors.getCoin(3, 0));   // 100 % more
		Assert.True(Ready(1));    // learned: 0 -> ready
		Assert.False(Ready(3));   // cooling down
		Assert.False(Ready(4));   // level 0: locked whatever was saved
		g.Click(sk + "1");
		g.Wait(10);
		g.Click(sk + "1");   // pressing an active skill does not restart it
		Assert.Matches("^0:(19|20)$", g.Text(sk + "1/Time"));
		z.allSkillKaihuku();   // cooling down: ready at once; active: no cooldown after it ends
		Assert.True(Ready(3));
		g.Wait(21);
		Assert.True(Ready(1) && Ready(2));
		Assert.False(g.Find(sk + "1/Time").GetComponent<UnityEngine.UI.Text>().enabled);
		Assert.Equal(Math.Floor(f.BaseCoin * f.BaseCoinSc * f.CoinSc1), g.W.Floors.getCoin(3, 0));   // gold rain ended after 30 s
		Assert.Equal(0, z.useSkillTimes());
		g.Click(sk + "2");
		g.Wait(31);
		Assert.False(Ready(2));
		Assert.Matches("^14:[45]", g.Text(sk + "2/Time"));   // 900 s cooldown, shown m:s
		Assert.Equal(1, z.useSkillTimes());
		z.kidouziParentTimeSkillKaihuku(-100);   // never negative
		z.kidouziParentTimeSkillKaihuku(600);    // 90 %: 540 s
		g.Wait(0.5f);
		Assert.Matches("^5:5", g.Text(sk + "2/Time"));
		z.kidouziParentTimeSkillKaihuku(400);
		g.Wait(0.5f);
		Assert.True(Ready(2));
	}

	[Fact]
	public void MainParameMana_UnclaimedItemsShareRewardsTotals()
	{
		using var g = Game.Start();
		var m = g.W.Params;
		m.setNotGetItem(0);   // 0 marks a free slot: floor 0 can't be kept
		Assert.Equal(0, m.getNotGetItemTimes());
		m.setNotGetItem(10); m.setNotGetItem(70);
		Assert.Equal(2, m.getNotGetItemTimes());
		Assert.True(g.On("game/UI/Chest"));
		m.getOnGetItem();   // the last stored first: floor 70 gives item 1 on the first run
		Assert.Equal(L.g_item("con1name") + " 1LV", g.Text("game/UI/ItemWindow/Window1/Name"));
		m.getOnGetItem();
		Assert.Equal(L.g_item("con2name") + " 1LV", g.Text("game/UI/ItemWindow/Window1/Name"));
		Assert.Equal(0, m.getNotGetItemTimes());
		for (int i = 1; i <= 101; i++) m.setNotGetItem(i);
		Assert.Equal(100, m.getNotGetItemTimes());   // full: the 101st is dropped
		Assert.Equal(100, g.Stored<int[]>("notGetItemData")[99]);
		// shares 1-4: 5 crystals for the first of each kind
		m.setSNS(1); m.setSNS(1); m.setSNS(4);
		Assert.Equal(10, g.Stored<int>("crystal"));
		Assert.Equal(new[] { 2, 0, 0, 1 }, g.Stored<int[]>("snsTimes"));
		Assert.Equal(0, m.crystalBuyTimes);
		m.setCrystalP(65, 1);
		Assert.Equal((75, 1), (g.Stored<int>("crystal"), m.crystalBuyTimes));
		// a run's coins and play time go to the lifetime totals on a reset; spending does not count
		m.setCoinP(100); m.setCoinP(-30);
		g.Wait(2);
		m.gameReset();
		Assert.Equal((100d, 0d, 1), (g.Stored<double>("coinRuikeiSum"), g.Stored<double>("coinRuikei"), g.Stored<int>("resetTimes")));
		Assert.InRange(g.Stored<float>("playTimeSum"), 4f, 5f);   // 3 s + 2 s, from the game's start at about 0.6 s
		g.Do("quit");
		g.Open();   // the launch count rises, purchases are counted again from the store counts
		Assert.Equal(2, g.W.Params.getKidouTimes());
		Assert.Equal(1, g.W.Params.crystalBuyTimes);
		Assert.Equal(new[] { "1.0.9", null }, g.Stored<string[]>("versionStr").Take(2));   // the version is logged once
	}

	[Fact]
	public void AdsMana_InterstitialRulesAndIconArea()
	{
		using var g = Game.Start();
		var a = g.W.Ads;
		a.onInterShowFunc(1f);
		a.onInterShowFunc(3, 100, 10);
		Assert.Equal(0, g.Ads);   // no server answer: si 1, none at all
		g.Offline();
		a.setServerInfo(0, 3, 100, 10, 5, 100);
		a.onInterShowFunc(4, 100, 10);   // not a 3rd close
		a.onInterShowFunc(6, 99, 10);    // played under 100 s
		a.onInterShowFunc(6, 100, 9);    // best floor under 10
		Assert.Equal(0, g.Ads);
		a.onInterShowFunc(6, 100, 10);
		Assert.Equal(1, g.Ads);
		a.onInterShowFunc(1f);   // held off tpb4 = 5 s after each
		g.Wait(5);
		a.onInterShowFuncGoogle(1f);
		Assert.Equal(2, g.Ads);
		g.Wait(5);
		a.setNotInterTime(100);
		a.onInterShowFunc(1f);
		a.setNotInterTime(-1);   // a negative time clears the hold
		a.onInterShowFunc(1f);
		Assert.Equal(3, g.Ads);
		g.Wait(5);
		a.onInterShowFunc(0f);
		a.setServerInfo(0, 3, 100, 10, 5, 0);
		a.onInterShowFunc(3, 100, 10);   // chance 0 %
		Assert.Equal(3, g.Ads);
		// the icon ad area: hidden and shown by the lists, never on a tablet
		a.aiHide();
		Assert.False(g.On("game/UI/IconAd"));
		a.setTablet("sp");
		Assert.False(g.On("game/UI/IconAd"));
		a.aiShow();
		Assert.True(g.On("game/UI/IconAd"));
		a.setTablet("tb");
		Assert.False(g.On("game/UI/IconAd"));
		a.setTablet("o");
		Assert.True(g.On("game/UI/IconAd"));
		// the rewarded video: no video SDK here, so Unity Ads shows it and the crystal window follows
		a.dougaStart();
		g.Wait(0.1f);
		Assert.Contains("[ad] show default (rewarded)", g.Log.ToString());
		Assert.True(g.On("game/UI/RewardWindow"));
	}

	[Fact]
	public void Store_UnpaidAnswer_PaidAnswerRaisedByTest_Prices()
	{
		using var g = Game.Start(save: new { bestFloor = 5 }, wait: 1);
		Assert.Equal(0, g.W.Store.gIABEventL.initLoadOk);   // billing starts 2 s after the game
		g.Wait(2);
		Assert.Contains("[iab] init", g.Log.ToString());
		Assert.Equal(1, g.W.Store.gIABEventL.initLoadOk);
		g.Wait(2.5f);
		Assert.Contains("[iab] queryInventory crystal1,crystal2,crystal3,crystal4,crystal5", g.Log.ToString());
		// a price list in another order goes to the right packs
		g.Click("game/UI/Bottom/ShopButton");
		GoogleIAB.queryInventorySucceededEvent(new[] { "crystal5", "crystal4", "crystal3", "crystal2", "crystal1" }, new[] { "$50", "$40", "$30", "$20", "$10" });
		Assert.Equal("$30", g.W.Shop.getData(6).strCost);
		Assert.Equal("$10", g.W.Shop.getData(4).strCost);
		g.W.Store.buy(2);
		Assert.True(g.W.Store.loading);
		g.W.Store.buy(3);   // one purchase at a time
		Assert.Equal("crystal3", g.W.Store.loadNowStoreID);
		g.Wait(0.1f);       // the stand-in answers unpaid
		Assert.False(g.W.Store.loading);
		Assert.False(g.On("game/UI/StoreLoading"));
		Assert.Equal(0, ES2Load.LoadInt(0, "crystal"));
		Assert.Equal(0, g.W.Params.crystalBuyTimes);
		g.W.Store.buy(2);
		GoogleIAB.purchaseSucceededEvent("crystal3");   // a paid answer, raised by the test
		Assert.Equal(140, g.Stored<int>("crystal"));
		Assert.Equal(1, g.W.Params.crystalBuyTimes);
		Assert.Equal(new[] { 0, 0, 1 }, g.Stored<int[]>("crystalBuyIDTimes").Take(3));
		g.Wait(0.1f);
		Assert.Contains("[iab] consumeProduct crystal3", g.Log.ToString());
		Assert.False(g.W.Store.loading);
		// A buyer sees no interstitials when lists close.
		g.Offline();
		g.W.Ads.setServerInfo(0, 1, 0, 0, 0, 100);
		g.Click("game/UI/Bottom/HeroButton"); g.Click("game/UI/Bottom/HeroButton");
		Assert.Equal(0, g.Ads);
	}
}
