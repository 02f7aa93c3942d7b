/*
 * Loads saved values from Easy Save 2 by key. If the key is absent or LoadOn(false) has turned
 * loading off, it returns defaults. The array loaders return an array of the requested length:
 * stored items fill it from the front, extra stored items are cut off, and missing slots keep the
 * type's default. A length of 0 means return the stored array as it is, or null when nothing was
 * loaded. The single-value loaders return init instead of a stored value in the same cases.
 */
using UnityEngine;

public class ES2Load : MonoBehaviour {
		
		public static void LoadOn(bool t){
				loadOn = t;
		}
		/// <summary>
		/// Static and shared by every loader, so LoadOn(false) makes all of them return defaults
		/// until it is set back to true.
		/// </summary>
		private static bool loadOn = true;


		/// <summary>
		/// For example, len 5 with a stored [3,4] gives [3,4,0,0,0], and a stored array of seven
		/// items gives its first five.
		/// </summary>
		public static int[] LoadIntArray(int len,string key){
				
				int[] nData = new int[len];
				
				if(ES2.Exists(key) && loadOn){
						
						int[] getData = ES2.LoadArray<int>(key);
						
						// With len 0 the stored array is returned whole, at whatever length it was
						// saved.
						if(len == 0){
								return getData;
						}
						
						int getDataLen = getData.Length;
						if(getDataLen > len){
								getDataLen = len;
						}
						
						for (int i = 0; i < getDataLen; i++) {
								nData[i] = getData[i];
						}
				}
				
				// Reached with len 0 only when the key is missing or loading is off.
				if(len == 0){
						return null;
				}
				
				return nData;
		}
		
		public static double[] LoadDoubleArray(int len,string key){
				
				double[] nData = new double[len];
				
				if(ES2.Exists(key) && loadOn){
						
						double[] getData = ES2.LoadArray<double>(key);
						
						if(len == 0){
								return getData;
						}
						
						int getDataLen = getData.Length;
						if(getDataLen > len){
								getDataLen = len;
						}
						
						for (int i = 0; i < getDataLen; i++) {
								nData[i] = getData[i];
						}
				}
				
				if(len == 0){
						return null;
				}
				
				return nData;
		}
		
		public static float[] LoadFloatArray(int len,string key){
				
				float[] nData = new float[len];
				
				if(ES2.Exists(key) && loadOn){
						
						float[] getData = ES2.LoadArray<float>(key);
						
						if(len == 0){
								return getData;
						}
						
						int getDataLen = getData.Length;
						if(getDataLen > len){
								getDataLen = len;
						}
						
						for (int i = 0; i < getDataLen; i++) {
								nData[i] = getData[i];
						}
				}
				
				if(len == 0){
						return null;
				}
				
				return nData;
		}
		
		public static bool[] LoadBoolArray(int len,string key){
				
				bool[] nData = new bool[len];
				
				if(ES2.Exists(key) && loadOn){
						
						bool[] getData = ES2.LoadArray<bool>(key);
						
						if(len == 0){
								return getData;
						}
						
						int getDataLen = getData.Length;
						if(getDataLen > len){
								getDataLen = len;
						}
						
						for (int i = 0; i < getDataLen; i++) {
								nData[i] = getData[i];
						}
				}
				
				if(len == 0){
						return null;
				}
				
				return nData;
		}
		
		public static string[] LoadStringArray(int len,string key){
				
				// Slots not filled from storage stay null, unlike the zeros or false in the other
				// array loaders.
				string[] nData = new string[len];
				
				if(ES2.Exists(key) && loadOn){
						
						string[] getData = ES2.LoadArray<string>(key);
						
						if(len == 0){
								return getData;
						}
						
						int getDataLen = getData.Length;
						if(getDataLen > len){
								getDataLen = len;
						}
						
						for (int i = 0; i < getDataLen; i++) {
								nData[i] = getData[i];
						}
				}
				
				if(len == 0){
						return null;
				}
				
				return nData;
		}
		
		
		
		
		public static int LoadInt(int init,string key){
				
				// ES2.Exists is checked first, so a missing key returns init instead of calling
				// ES2.Load.
				if(ES2.Exists(key) && loadOn){
						
						return ES2.Load<int>(key);
						
				}
				
				
				return init;
		}
		
		public static float LoadFloat(float init,string key){
				
				if(ES2.Exists(key) && loadOn){
						
						return ES2.Load<float>(key);
						
				}
				
				
				return init;
		}
		
		public static double LoadDouble(double init,string key){
				
				if(ES2.Exists(key) && loadOn){
						
						return ES2.Load<double>(key);
						
				}
				
				
				return init;
		}
		
		public static bool LoadBool(bool init,string key){
				
				if(ES2.Exists(key) && loadOn){
						
						return ES2.Load<bool>(key);
						
				}
				
				
				return init;
		}
}
