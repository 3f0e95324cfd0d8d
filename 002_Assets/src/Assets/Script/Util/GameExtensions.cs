/*
 * Extension helpers for collections, Unity objects, NGUI grids and tables, gzip text, Unix time
 * and hex strings. Delayed calls run as coroutines on MainDataManager.instance rather than on the
 * caller. goPool and poolParents are shared static state: GetPool lazily creates one root object,
 * and GetPoolParent hangs one inactive child per name under it. AddPooledChild takes reusable
 * instances from that child before instantiating new ones. The gzip helpers pair up: Compress
 * writes what the Decompress overloads read.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;

using Object = UnityEngine.Object;

namespace Util
{
        public static partial class GameExtensions
        {
                
				/// <summary>
				/// Creates and stores an empty list the first time a key is seen; repeated values
				/// are appended, not merged.
				/// </summary>
				public static void AddToList<TKey, T1>(this Dictionary<TKey, List<T1>> dictionary, TKey first, T1 second) {
                        List<T1> list = null;
                        if (dictionary.TryGetValue(first, out list) == false) {
                                list = new List<T1>();
                                dictionary.Add(first, list);
                        }
                        list.Add(second);
                }
				
				/// <summary>
				/// Example: [1, 2, 3] with ", " gives "1, 2, 3"; an empty list gives an empty
				/// string.
				/// </summary>
				public static string Join( this List<int> list, string sep ) {
						return string.Join( sep, list.ConvertAll<string>(s => s.ToString() ).ToArray() );
				}
				
				public static string Join( this List<long> list, string sep ) {
						return string.Join( sep, list.ConvertAll<string>(s => s.ToString() ).ToArray() );
				}
				
				
				
				// time 후에 act 를 실행한다. action
				private static System.Collections.IEnumerator DelayedInvoke(GameObject go, Action act, float time) {
						// The null check uses Unity's overloaded equality, so act is skipped when
						// the object was destroyed during the wait.
						yield return new UnityEngine.WaitForSeconds(time);
						
						if( go != null ) {
							act();
						}
				}
				
				public static void InvokeDelayed( this MonoBehaviour mb, Action act, float time ) {
						// The coroutine belongs to MainDataManager.instance, so disabling mb does
						// not stop it. Only destruction of mb's GameObject cancels act, through
						// the check in DelayedInvoke.
						UnityEngine.Coroutine c = MainDataManager.instance.StartCoroutine ( DelayedInvoke(mb.gameObject, act, time) );
				}
				
				
				// child 의 이름 순서대로 정렬돼서 리턴
				public static Transform[] GetSortedChildren( this Transform trans ) {
						Transform[] arr = trans.C();
						// Sorted by string comparison of names, so "Item10" comes before "Item2".
						System.Array.Sort( arr, delegate (Transform a, Transform b) {
								return a.name.CompareTo(b.name);
						});
						return arr;
				}
				
				/// <summary>
				/// Root created on demand by GetPool; poolParents maps a name to its inactive
				/// parent under that root.
				/// </summary>
				public static GameObject goPool = null;
				public static Dictionary<string,GameObject> poolParents = new Dictionary<string,GameObject>();
				
				public static GameObject GetPool() {
						if( goPool == null ) {
								goPool = new GameObject();
								goPool.name = "GO_POOL";
						}						
						return goPool;
				}
				
				// name 의 부모 gameobject 를 리턴
				public static GameObject GetPoolParent( string name ) {
						GameObject go = null;
						if( poolParents.TryGetValue( name, out go ) == false ) {
								go = new GameObject();
								go.name = name;
								go.transform.parent = GameExtensions.GetPool().transform;
								
								// Kept inactive so pooled children under it are not active in the
								// hierarchy.
								go.SetActive(false);
								
								poolParents[name] = go;
						}
						
						return go;
				}
				
				public static GameObject AddPooledChild( this UIGrid grid, GameObject prefab ) {
						
						GameObject ret = null;
						
						GameObject parent = GameExtensions.GetPoolParent( prefab.name );
						
						// The first child is reused, and moving it under the grid removes it from
						// the pool parent, so the next call gets the next one. With none left, a
						// new instance is made, which Unity names after the prefab with "(Clone)"
						// appended.
						if( parent.transform.childCount > 0 ) {
								ret = parent.transform.GetChild(0).gameObject;
						}
						else {
								ret = (GameObject)UnityEngine.Object.Instantiate( prefab );
						}

						// Assigning parent keeps the world position, rotation and scale.
						ret.transform.parent = grid.transform;
						
						return ret;
				}
				
				public static void ResetDraggablePanel( this UIGrid grid ) {
						// Expects the UIDraggablePanel on the grid's direct parent; a grid with no
						// parent throws here.
						UIDraggablePanel dp = grid.transform.parent.GetComponent<UIDraggablePanel>();
                        if( dp != null ) {
                                dp.ResetPosition();
                        }
				}
				
				public static void RepositionGrid( this UIGrid grid ) {
						grid.Reposition();
				}
				
				// 자식 오브젝트를 모두 삭제한다.
				public static void DestroyChildren( this UIGrid grid ) {
						grid.gameObject.DestroyChildren();
				}
				
				public static void DestroyChildren( this GameObject go ) {
						// Runs from last to first because DestroyImmediate removes the child at
						// once and shifts the later indices.
						for( int i = go.transform.childCount - 1; i >= 0; i-- ) {
								Object.DestroyImmediate( go.transform.GetChild(i).gameObject );
						}
				}
				
				public static void ResetDraggablePanel( this UITable table ) {
						UIDraggablePanel dp = table.transform.parent.GetComponent<UIDraggablePanel>();
                        if( dp != null ) {
                                dp.ResetPosition();
                        }
				}
				
				public static T FindComponent<T>( this Transform trans, string name ) where T : Component {
						// FindChild looks at direct children by name, or follows a path with '/'.
						// A missing child yields null rather than an exception.
						Transform child = trans.FindChild(name);
						
						if( child == null ) {
								return null;
						}
                        return child.GetComponent<T>();
				}
				
				public static void LoadTexture(this UITexture tex, string url) {
						FQ.B(tex, url, true);
				}
				
				public static void LoadTextureAlt(this UITexture tex, string url) {
						FQ.C(tex, url, true);
				}
				
				// 컴포넌트가 없으면 추가한다.
				public static T GetOrAddComponent<T>( this GameObject go ) where T : Component {
						T t = go.GetComponent<T>();
						if( t == null ) {
								t = go.AddComponent<T>();
						}
						return t;
				}
				
				public static void AttachTo( this Transform trans, Transform t2 ) {
						// 잠시 기존 데이터Vector3 pos/scale 값을 보관하고
						// 0 Vector3 pos/scale 급한다.
						// 붙이고
						// 기존 데이터로 다시 pos/scale 값을 대입한다.
						
						
						
						Vector3 savePos = t2.position;
						Vector3 saveScale = t2.localScale;
						// With t2 at the world origin and unit scale, reparenting turns trans's
						// world position into its local one, and restoring t2 then moves trans
						// with it. Example: trans at x 1 and t2 at x 5 gives local x 1 and world x
						// 6, where a plain reparent gives local x -4. This holds when t2 is
						// unrotated and has no scaled parent.
						t2.position = Vector3.zero;
						t2.localScale = Vector3.one;
						trans.parent = t2;
						t2.position = savePos;
						t2.localScale = saveScale;
				}
				
				public static void AttachTo( this GameObject go, GameObject other ) {
						go.transform.AttachTo( other.transform );
				}
                
                public static byte[] ToUtf8Bytes(this string self)
                {
                        return Encoding.UTF8.GetBytes(self);
                }

                public static string ToUtf8String(this byte[] self)
                {
                        return Encoding.UTF8.GetString(self);
                }

                /// <summary>
                /// Level 9 is set before any write. Closing the StreamWriter flushes and closes the
                /// gzip stream and ms, and MemoryStream.ToArray still works once closed, so the
                /// returned bytes include the gzip trailer.
                /// </summary>
                public static byte[] Compress(this string self)
                {
                        using (MemoryStream ms = new MemoryStream())
                        {
                                using (GZipOutputStream gz = new GZipOutputStream(ms))
                                {
										using (StreamWriter sw = new StreamWriter(gz))
										{
												gz.SetLevel(9);
												sw.Write(self);
												sw.Close();
										}

                                        return ms.ToArray();
                                }
                        }
                }
                
                /// <summary>
                /// Reads from the stream's current position, so the stream must be positioned at
                /// the start of the gzip data.
                /// </summary>
                public static string Decompress( this MemoryStream self ) {
                        using (GZipInputStream gz = new GZipInputStream(self))
                        {
                                using (StreamReader sr = new StreamReader(gz))
								{
								        return sr.ReadToEnd();
                					}
                        }
                }
                
                public static string Decompress(this byte[] self)
                {
                        using (MemoryStream ms = new MemoryStream( self ))
                        {
                                using (GZipInputStream gz = new GZipInputStream(ms))
                                {
                                        using (StreamReader sr = new StreamReader(gz))
                                        {
                                                return sr.ReadToEnd();
                                        }
                                }
                        }
                }

				public static DateTime ToDateTime(this long n)
				{
						// Seconds, not milliseconds, since the Unix epoch, in UTC; 86400 gives one
						// day after it.
						return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(n);
				}
				
				public static long ToUnixTime(this DateTime n)
				{
						DateTime zeroDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
						// Local values are converted, while Utc and Unspecified are used as they
						// are. Convert.ToInt64 rounds fractional seconds to the nearest even
						// count, so 2.5 seconds gives 2.
						DateTime utc = n.Kind == DateTimeKind.Local ? n.ToUniversalTime() : n;
						return Convert.ToInt64((utc - zeroDate).TotalSeconds);
				}
                
                private static uint[] CreateHexLookup()
                {
                        uint[] lookup = new uint[256];
                        for (int i = 0; i < 256; i++)
                        {
                                string s = i.ToString("X2");
                                // Packs the two uppercase hex characters of i into one value, the
                                // first in the low 16 bits and the second in the high 16. For 171,
                                // "AB" stores 'A' low and 'B' high.
                                lookup[i] = ((uint)s[0]) + ((uint)s[1] << 16);
                        }
                        return lookup;
                }


                private static readonly uint[] hexLookup = CreateHexLookup();
                /// <summary>
                /// Uppercase, two characters per byte; an empty array gives an empty string.
                /// </summary>
                public static string ToHex(this byte[] bytes)
                {
                        var lookup = hexLookup;
                        var result = new char[bytes.Length * 2];
                        for (int i = 0; i < bytes.Length; i++)
                        {
                                var val = lookup[bytes[i]];
                                result[2 * i] = (char)val;
                                result[2 * i + 1] = (char)(val >> 16);
                        }
                        return new string(result);
                }

                public static byte[] FromHex(this string hex)
                {
                        // Parses each pair starting at an even index, in either case: "0aFF" gives
                        // 0x0A and 0xFF. An odd-length string throws when the last Substring runs
                        // past the end.
                        return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
                }
                

				
				/**
				* <summary>
				* GameObject activeSelf 함수에서 에러 발생 할 수 있기 때문에 
				* 한방에 처리할수 있는 set 함수를 구현했삼.
				* </summary>
				*/
				public static void SetActiveSafe(this GameObject go, bool b) {
						// Unity's null check also catches destroyed objects, so calls on them are
						// ignored.
						if( go == null ) {
								return;
						}
						
						go.SetActive(b);
				}
        }
}
