/*
 * Picks a language index and serves translated strings and shortened numbers from static state.
 * Awake copies loc into the static gloc and maps the system language to an index: 0 Japanese, 1
 * English, 2 Simplified Chinese, 3 Traditional Chinese, 4 Korean, 5 Spanish, 6 Indonesian. Any
 * unlisted language gets 1. Plain Chinese leaves the index at -1 and enables GetLange, whose web
 * view later calls setLan to choose 2 or 3. The static lookups and number formatters read gloc and
 * gcountryNum, so an L must have run Awake before they are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class L : MonoBehaviour {
		
		public GetLange getLange;

		public Text de;
		public Font migmixNormal;
		public Font migmixBold;
		public DataLocalize loc;
		
		private static DataLocalize gloc;
		/// <summary>
		/// -1 means the language is not decided yet. The lookups treat -1 like English through
		/// their final else.
		/// </summary>
		private int countryNum = -1;
		private static int gcountryNum = -1;
		
		/// <summary>
		/// One suffix per step of 10000. Tani and TaniA put taniJP[k] after the group that sits k+1
		/// steps up.
		/// </summary>
		private static string[] taniJP = {"万","億","兆","京","a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t","u","v","w","x","y","z","aa","ab","ac","ad","ae","af"};
		/// <summary>
		/// One suffix per step of 1000. Tani and TaniA put taniEN[k] after the group that sits k+1
		/// steps up.
		/// </summary>
		private static string[] taniEN = {"K","M","B","T","a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t","u","v","w","x","y","z","aa","ab"};
		

		
		void Awake(){
				gloc = loc;
				
				countryNum = -1;
				
				if(Application.systemLanguage == SystemLanguage.Japanese){
						countryNum = 0;
						
				}
				else if(Application.systemLanguage == SystemLanguage.English){
						countryNum = 1;
				}
				else if(Application.systemLanguage == SystemLanguage.ChineseSimplified){
						countryNum = 2;
		
						// FindObjectsOfTypeAll also returns inactive objects, so hidden TextTag
						// texts get the migmixBold to migmixNormal swap as well.
						GameObject[] objs = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
						foreach (GameObject obj in objs) {
								if(obj.tag == "TextTag"){
										Text tex = obj.GetComponent<Text>();
										if(tex.font == migmixBold){
												tex.font = migmixNormal;
										}
								}
						}
						
						
						
				}
				else if(Application.systemLanguage == SystemLanguage.ChineseTraditional){
						countryNum = 3;
				}
				else if(Application.systemLanguage == SystemLanguage.Korean){
						countryNum = 4;
				}
				else if(Application.systemLanguage == SystemLanguage.Spanish){
						countryNum = 5;
				}
				else if(Application.systemLanguage == SystemLanguage.Indonesian){
						countryNum = 6;
				}
				else if(Application.systemLanguage == SystemLanguage.Chinese){
						// Leaves countryNum at -1, so Start keeps GetLange alive and its result
						// arrives later through setLan.
						loadLan();
				}
				else{
						countryNum = 1;
				}
				
				gcountryNum = countryNum;
				
		}
		
		void Start () {
				if(countryNum != -1){
						// The language is already known, so GetLange's web view check is not
						// needed.
						Destroy(getLange.gameObject);
				}
				
				
		}

		
		void loadLan(){
				getLange.enabled = true;
		}
		
		/// <summary>
		/// Only zh-TW or zh-tw selects Traditional Chinese (3). Any other string, including the one
		/// sent after a failed load, selects Simplified Chinese (2) and swaps the bold font on
		/// TextTag texts.
		/// </summary>
		public void setLan(string str){
				
				if(str == "zh-TW" || str == "zh-tw"){
						countryNum = 3;
				}
				else{
						countryNum = 2;
						GameObject[] objs = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
						foreach (GameObject obj in objs) {
								if(obj.tag == "TextTag"){
										Text tex = obj.GetComponent<Text>();
										if(tex.font == migmixBold){
												tex.font = migmixNormal;
										}
								}
						}
				}
				
				getLange.enabled = false;
				
				gcountryNum = countryNum;
		}

		public static int getContry(){
				return gcountryNum;
		}
		
		/// <summary>
		/// Takes the first row in sheets[0] whose key matches exactly and returns its column for
		/// gcountryNum. An index of -1 or anything above 6 gets en. g_my and g_item do the same
		/// lookup on sheets[1] and sheets[2].
		/// </summary>
		public static string g(string key){
				DataLocalize.Param pa;
				pa = gloc.sheets [0].list.Find (i => (i.key == key));
				if (gcountryNum == 0) {
						return pa.jp;
				} else if (gcountryNum == 1) {
						return pa.en;
				} else if (gcountryNum == 2) {
						return pa.zh;
				} else if (gcountryNum == 3) {
						return pa.zhtw;
				} else if (gcountryNum == 4) {
						return pa.ko;
				} else if (gcountryNum == 5) {
						return pa.es;
				} else if (gcountryNum == 6) {
						return pa.id;
				} else {
						return pa.en;
				}
		}



		public static string g_my(string key){
				DataLocalize.Param pa;
				pa = gloc.sheets [1].list.Find (i => (i.key == key));
				if (gcountryNum == 0) {
						return pa.jp;
				} else if (gcountryNum == 1) {
						return pa.en;
				} else if (gcountryNum == 2) {
						return pa.zh;
				} else if (gcountryNum == 3) {
						return pa.zhtw;
				} else if (gcountryNum == 4) {
						return pa.ko;
				} else if (gcountryNum == 5) {
						return pa.es;
				} else if (gcountryNum == 6) {
						return pa.id;
				} else {
						return pa.en;
				}
		}

		
		public static string g_item(string key){
				DataLocalize.Param pa;
				pa = gloc.sheets [2].list.Find (i => (i.key == key));
				if (gcountryNum == 0) {
						return pa.jp;
				} else if (gcountryNum == 1) {
						return pa.en;
				} else if (gcountryNum == 2) {
						return pa.zh;
				} else if (gcountryNum == 3) {
						return pa.zhtw;
				} else if (gcountryNum == 4) {
						return pa.ko;
				} else if (gcountryNum == 5) {
						return pa.es;
				} else if (gcountryNum == 6) {
						return pa.id;
				} else {
						return pa.en;
				}
		}

		/// <summary>
		/// Formats t as its two highest groups, each followed by its suffix. A lower group that is
		/// zero is left out, and anything below the two groups is dropped.
		/// </summary>
		public static string Tani(double t){
				if(gcountryNum == 0){
						// Below 10000 only the integer part is shown; for example, 9876.5 gives
						// 9876.
						if(t < 10000){
								return System.Math.Floor(t)+"";
						}
						
						double tOld = t;
						// One division by 10000 covers inputs below 10^8. For example, 123456
						// gives 12, taniJP[0], 3456. 50000 gives only 5 and taniJP[0], because its
						// remainder is 0.
						t/=10000;
						if(t < 10000){
								string nStr=""+System.Math.Floor(tOld % 10000.0);
								if(nStr == "0"){
										nStr="";
								}
								return System.Math.Floor(t)+"" + taniJP[0] + nStr;
						}
						
						// Each further step divides by 10000 and moves up one suffix. For
						// 123456789, the first step leaves t at 1 and tOld at 12345.6789, which
						// gives 1, taniJP[1], 2345, taniJP[0].
						for (int i = 0; i < 40; i++) {
								tOld = t;
								t/=10000;
								if(t < 10000){
										double nNum = System.Math.Floor(tOld % 10000.0);
										string nStr="";
										if(nNum == 0){
												nStr="";
										}
										else{
												nStr=nNum+""+taniJP[i];
										}
										
										return System.Math.Floor(t)+"" + taniJP[i+1] + nStr;
								}
							
						}
				}
				else{
						if(t < 10000){
								return System.Math.Floor(t)+"";
						}
						
						double tOld = t;
						t/=1000;
						if(t < 1000){
								string nStr=""+System.Math.Floor(tOld % 1000.0);
								if(nStr == "0"){
										nStr="";
								}
								return System.Math.Floor(t)+"" + taniEN[0] + nStr;
						}
						
						// The English branch divides by 1000 at every step. For 123456789, this
						// gives 123, taniEN[1], 456, taniEN[0].
						for (int i = 0; i < 40; i++) {
								tOld = t;
								t/=1000;
								if(t < 1000){
										double nNum = System.Math.Floor(tOld % 1000.0);
										string nStr="";
										if(nNum == 0){
												nStr="";
										}
										else{
												nStr=nNum+""+taniEN[i];
										}
										
										return System.Math.Floor(t)+"" + taniEN[i+1] + nStr;
								}
						
						}
				}
				
				// Reached only after 40 steps without dropping below the limit. Prints the already
				// divided t without any suffix.
				return t+"";
		}
		
		/// <summary>
		/// Groups t the same way Tani does, but returns codes in reverse reading order. Digits 0 to
		/// 9 come least significant first, and the value 10 + k stands for suffix index k.
		/// </summary>
		public static int[] TaniA(double t){
				if(gcountryNum == 0){
						if(t < 10000){
								t = System.Math.Floor(t);
								
								// The digit count comes from Log10. For 345, it gives 3 and the
								// result [5,4,3].
								var numD = (int)System.Math.Log10(System.Math.Max(t,1))+1;
								
								int[] nN = new int[numD];
								for (int i = 0; i < numD; i++) {
										nN[i] = (int)(t % 10);
										t/=10;
								}
								
								return nN;
						}
						
						double tOld = t;
						t/=10000;
						// The suffix code 10 goes between the low group and the high group. For
						// example, 123456 gives [6,5,4,3,10,2,1].
						if(t < 10000){
								t = System.Math.Floor(t);
								tOld %= 10000;
								
								var numD = tOld < 1 ? 0 : (int)System.Math.Log10(tOld)+1;
								var numD2 = (int)System.Math.Log10(t)+1;
								
								var rNum = numD+1+numD2;
								
								int[] nN = new int[rNum];
								int j = 0;
								for (; j < numD; j++) {
										nN[j] = (int)(tOld % 10);
										tOld/=10;
								}
								nN[j++] = 10;
								for (; j < rNum; j++) {
										nN[j] = (int)(t % 10);
										t/=10;
								}
								return nN;
						}
						
						// The array begins with the low group's suffix code 10+i, then its digits,
						// then 11+i, then the top digits. In Japanese, 123456789 gives
						// [10,5,4,3,2,11,1]; 100000000 gives [11,1].
						for (int i = 0; i < 40; i++) {
								tOld = t;
								t/=10000;
								if(t < 10000){
										t = System.Math.Floor(t);
										tOld = System.Math.Floor(tOld % 10000);
										
										var numD = tOld < 1 ? 0 : (int)System.Math.Log10(tOld)+1;
										var numD2 = (int)System.Math.Log10(t)+1;
										
										// Adds one slot for each suffix code; a zero low group has neither digits nor code.
										var rNum = numD+1+numD2+(numD > 0 ? 1 : 0);
										
										int[] nN = new int[rNum];
										
										int j = 0;
										
										if(numD > 0){ nN[j++] = 10 + i; }
										
										for (int k = 0; k < numD; k++, j++) {
												nN[j] = (int)(tOld % 10);
												tOld/=10;
										}
										nN[j++] = 11 + i;
										for (; j < rNum; j++) {
												nN[j] = (int)(t % 10);
												t/=10;
										}
										
										return nN;
								}
								
								
						}
				}
				else{
						if(t < 10000){
								t = System.Math.Floor(t);
								
								var numD = (int)System.Math.Log10(System.Math.Max(t,1))+1;
								
								int[] nN = new int[numD];
								for (int i = 0; i < numD; i++) {
										nN[i] = (int)(t % 10);
										t/=10;
								}
								
								return nN;
						}
						
						double tOld = t;
						t/=1000;
						if(t < 1000){
								t = System.Math.Floor(t);
								tOld %= 1000;
								
								var numD = tOld < 1 ? 0 : (int)System.Math.Log10(tOld)+1;
								var numD2 = (int)System.Math.Log10(t)+1;
								
								var rNum = numD+1+numD2;
								
								int[] nN = new int[rNum];
								int j = 0;
								for (; j < numD; j++) {
										nN[j] = (int)(tOld % 10);
										tOld/=10;
								}
								nN[j++] = 10;
								for (; j < rNum; j++) {
										nN[j] = (int)(t % 10);
										t/=10;
								}
								return nN;
						}
						
						// This branch divides by 1000 at each step, so both groups have at most
						// three digits. For 123456789, this gives [10,6,5,4,11,3,2,1].
						for (int i = 0; i < 40; i++) {
								tOld = t;
								t/=1000;
								if(t < 1000){
										t = System.Math.Floor(t);
										tOld = System.Math.Floor(tOld % 1000);
										
										var numD = tOld < 1 ? 0 : (int)System.Math.Log10(tOld)+1;
										var numD2 = (int)System.Math.Log10(t)+1;
										
										var rNum = numD+1+numD2+(numD > 0 ? 1 : 0);
										
										int[] nN = new int[rNum];
										
										int j = 0;
										
										if(numD > 0){ nN[j++] = 10 + i; }
										
										for (int k = 0; k < numD; k++, j++) {
												nN[j] = (int)(tOld % 10);
												tOld/=10;
										}
										nN[j++] = 11 + i;
										for (; j < rNum; j++) {
												nN[j] = (int)(t % 10);
												t/=10;
										}
										
										return nN;
								}
								
								
						}
				}
				
				// Reached only when 40 steps do not bring t below the limit. Returns a single 0
				// digit.
				return new int[1];
		}
		
		
}
