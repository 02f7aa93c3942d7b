/*
 * Tracks the drop items the player owns and their levels, chooses the item a floor drop awards,
 * and turns a level into a bonus value. getItemID lists owned item IDs in pickup order, with -1
 * marking empty slots. itemIDLV and lvItemParame are indexed directly by item ID. Each pickup goes
 * through getItem_LvUpItem, which raises the level, makes the other managers refresh through
 * allItemUpdate, and saves both arrays.
 */
using UnityEngine;

public class KakeraParameMane : MonoBehaviour 
{
	public MainGame mainC;
	public MyManager myManaC;
	public EnemyFloorManager enemyFloorMane;
	public DataItem dataItem;
	public ParameMane parameMana;
	public int[] getItemID;
	public int[] itemIDLV;
	public int itemTimes;
	ItemParame []lvItemParame;
	 
	void Awake () 
	{
		lvItemParame = new ItemParame[dataItem.param.Count];
		// A loaded array that sums to zero is treated as owning nothing, so every slot is set to
		// -1, the empty marker the other methods search for.
		getItemID=ES2Load.LoadIntArray(150, "getItemID");
		int getItemIDSum=0;
		for(int i=0;i<150;i++)
		{
			getItemIDSum+=getItemID[i];
		}
		if(getItemIDSum==0)
		{
			for(int i=0;i<150;i++){getItemID[i]=-1;}
		}
		itemIDLV=ES2Load.LoadIntArray(150, "itemIDLV");
	}

	public void gameStart()
	{	
		allItemUpdate();
	}

	public ItemParame getItemFromFloorLevel(int floor)
	{
		// Below floor 60 the drop is always item 2. From 60 to 79 it is item 1, or item 2 once
		// resetTimes is nonzero; from five resets on it is item 1 with a 30% chance.
		if(floor<60)
		{
			int itemID=2;
			getItem_LvUpItem(itemID);
			return getDataFromItemID(itemID);
		}
		else if(floor<80)
		{
			int itemID=1;
			if(mainC.mainParaMana.resetTimes!=0)
			{itemID=2;}
			if(mainC.mainParaMana.resetTimes>=5)
			{
				if(Random.Range(0f,1f)<0.3f)
				{itemID=1;}else{itemID=2;}
			}
			getItem_LvUpItem(itemID);
			return getDataFromItemID(itemID);
		}
		else
		{
			int setMax=dataItem.param.Count;
			if(floor>200 && UnityEngine.Random.Range(0f,1f)<0.04f)
			{floor=10000;}
				
			
			int [] setItemID = new int [setMax];
			float [] setWeight = new float[setMax];
			float tMax=0f;
			int maxCount=0;
			for(int i=0;i<setMax;i++)
			{
				int itemLv = itemIDLV[i];
				DataItem.Param item=dataItem.param[i];
				// An item whose nonzero max level is reached gets weight -1, so the ascending sort
				// puts it first and maxCount skips it. Other items weigh a+(0.5+0.5a)(1+0.5b·lv);
				// a=1, b=0.2, lv=3 gives 1+1×1.3=2.3.
				if(item.max<=itemLv && item.max!=0){setItemID[i]=i; setWeight[i]=-1f;maxCount++;}
				else
				{
					float a=item.droprank;
					float b=item.droprank2;
					float weight = a+(0.5f+a*0.5f)*(1f+b*0.5f*itemLv);
					if(weight>tMax)
					{
						tMax=weight;
					}
					setItemID[i]=i; 
					setWeight[i]=weight;
				}
			}
			for(int i=0;i<setMax;i++)
			{
				for(int i2=i;i2<setMax;i2++)
				{
					if(setWeight[i]>setWeight[i2])
					{
						float temp = setWeight[i2];
						setWeight[i2] = setWeight[i];
						setWeight[i] = temp;
						
						int temp2 = setItemID[i2];
						setItemID[i2] = setItemID[i];
						setItemID[i] = temp2;
					}
				}
			}
			
			// Higher floors widen how far into the ascending list the pick can reach. At floor 100
			// rand is below 0.14, so with 30 unmaxed items rand2 lands in 0 to 4. From floor 1249,
			// or after the 10000 roll, the cap of 0.999 puts the whole list in reach.
			float rand = floor*0.0008f+Random.Range(0f,0.06f);
			if(rand>0.999f){rand=0.999f;}
			// rand stays below 1, so rand2 stays below setMax. If every item is at max, rand2
			// equals setMax and is held at the last item.
			int rand2=maxCount+(int)((setMax-maxCount) * Random.Range(0f,rand));
			if(rand2>=setMax){rand2=setMax-1;}
			
			getItem_LvUpItem(setItemID[rand2]);
			return getDataFromItemID(setItemID[rand2]);
		}
	}
	
	private void getItem_LvUpItem(int itemID)
	{
		int length=getItemID.Length;
		int ownedSlot=-1;
		for(int i=0;i<length;i++)
		{
			if(getItemID[i]==itemID)
			{
				ownedSlot=i;break;
			}
		}
			
		// A new item takes the first -1 slot at level 1; if no slot is empty, neither array
		// changes.
		if(ownedSlot==-1)
		{
			for(int i=0;i<length;i++)
			{
				if(getItemID[i]==-1)
				{
					getItemID[i]=itemID;	
					itemIDLV[itemID]=1;
					break;
				}
			}
		}
		else{itemIDLV[itemID]++;}
		
		
		allItemUpdate();
		
		ES2.Save(getItemID,"getItemID");
		ES2.Save(itemIDLV,"itemIDLV");
	}
	
	private void allItemUpdate()
	{
		itemTimes=0;
		int max=itemIDLV.Length;
		for(int i=0;i<max;i++)
		{
			itemTimes+=itemIDLV[i];
		}
		myManaC.updateItem();
		enemyFloorMane.updateItem();
		parameMana.updateItem();
		mainC.zikkouSkillManeC.updateItem();
		mainC.updateItem();
	}
	
	public int getItemTimes()
	{
		int max=getItemID.Length;
		// Slots fill in order, so the first -1 index equals the number of distinct items held;
		// when no slot is empty this returns 0.
		for(int i=0;i<max;i++){if(getItemID[i]==-1){return i;}}
		return 0;
	}
	
	private void setItemStrData(ItemParame t)
	{
		int itemID = t.itemID;
		string name=string.Empty;
		string setumei=string.Empty;
		string prameStr=string.Empty;
		name = L.g_item("con" + itemID +"name") +" "+ itemIDLV[itemID]+"LV";
		setumei=L.g_item("con" + itemID +"setu");
		
		prameStr="+[0]" + t.paraAfter;
		// The bonus is an arithmetic series: i1 per level plus i2 more for each level after the
		// first. With i1=2, i2=1 and lv=3 this gives 6+3=9, and the text becomes "+9" followed by
		// paraAfter.
		float para = t.i1*t.lv + t.lv*(t.lv -1f)*0.5f * t.i2;
		prameStr = prameStr.Replace("[0]", para+string.Empty);
		
		t.name=name;
		t.setumei=setumei;
		t.prmae=prameStr;
	}
	
	public float getPara(int itemID)
	{
		ItemParame t=getDataFromItemID(itemID);
		return t.i1*t.lv + t.lv*(t.lv -1f)*0.5f * t.i2;
	}

	public ItemParame getData(int listContentID)
	{
		int itemID=getItemID[listContentID];
		if(itemID==-1){itemID=0;}
		if(lvItemParame[itemID]!=null && lvItemParame[itemID].lv==itemIDLV[itemID])
		{
			return lvItemParame[itemID];
		}
		else
		{
			DataItem.Param para = dataItem.param[itemID];
			
			ItemParame t = new ItemParame(itemID,itemIDLV[itemID],para.plusPara,para.plusPara2,para.prameAfterStr);
			setItemStrData(t);
			lvItemParame[itemID]=t;
			return t;
		}
	}
	
	ItemParame getDataFromItemID(int itemID)
	{
		if(lvItemParame[itemID]!=null && lvItemParame[itemID].lv==itemIDLV[itemID])
		{
			return lvItemParame[itemID];
		}
		else
		{
			DataItem.Param para = dataItem.param[itemID];
			
			ItemParame t = new ItemParame(itemID,itemIDLV[itemID],para.plusPara,para.plusPara2,para.prameAfterStr);
			setItemStrData(t);
			lvItemParame[itemID]=t;
			return t;
		}
	}
}
