/*
 * Extension helpers for strings, arrays, SimpleJSON dictionaries and lists of routers, routes and
 * interfaces. Most of them do a linear scan and return the first match, a count or a filtered
 * copy, and return a default value when nothing matches. The methods share no state and can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
namespace ClassExtensions {
	public static class MyExtensions {
		public static int WordCount (this string str)
		{
			// Space, period and question mark all split words, and empty pieces are dropped, so
			// "Hi.  Yes?" counts 2.
			return str.Split (new char[]{' ','.','?'}, StringSplitOptions.RemoveEmptyEntries).Length;
		}
		public static bool Contains(this string[] array, string item){
			// A null array or a null item gives false instead of throwing.
			if(array==null || item == null) return false;
			foreach(string str in array){
				if(item == str)return true;
			}
			return false;
		}
		public static bool Contains(this UnityEngine.KeyCode[] array, UnityEngine.KeyCode item){
			if(array==null)return false;
			foreach(UnityEngine.KeyCode c in array){
				if(item == c)return true;
			}
			return false;	
		}
		public static bool Contains(this string str, string a){
			// An empty a gives an index of 0, so it counts as contained.
			return str.IndexOf(a) >= 0;
		}
		public static bool Contains(this string str, char a){
			return str.IndexOf(a) >= 0;

		}
		public static char First(this string str){
			// An empty string throws here, as do the Last overloads below on an empty string or
			// array.
			return str[0];
		}
		public static char Last(this string str) {
			return str [str.Length - 1];
		}
		public static string Last(this string[] str){
			return str [str.Length - 1];
		} 
		public static int Last(this int[] ints){
			return ints[ints.Length -1];
		}
		public static char ElementAt(this string str, int i) {
			return str [i];
		}
		/// <summary>
		/// overrides occur because of json c# property changes
		/// </summary>
		/// <returns>The first.</returns>
		/// <param name="jsdict">Jsdict.</param>
		public static KeyValuePair<string,JSONNode> First(this Dictionary<string,JSONNode> jsdict){
			// Returns the first pair in the dictionary's enumeration order. An empty dictionary
			// gives a pair with an empty key and a null value.
			foreach (KeyValuePair<string,JSONNode> c in jsdict) {
				return c;
				}
			return new KeyValuePair<string, JSONNode>(string.Empty,null);
		}
		public static KeyValuePair<string,JSONNode> ElementAt(this Dictionary<string,JSONNode> jsdict, int i){
				int j = 0;
				// j counts pairs in enumeration order. For i=1 over {a,b,c} the result is b. A
				// negative i, or i=3 over those three pairs, falls through to the default pair.
				foreach (KeyValuePair<string,JSONNode> c in jsdict) {
					if (j == i)
						return c;
					j++;
				}
			return new KeyValuePair<string, JSONNode>(string.Empty,null);
		}
		public static Dictionary<string,JSONNode> Where(this Dictionary<string,JSONNode> jsdict, Predicate<KeyValuePair<string,JSONNode>> p){
			// Matching pairs are copied into a new dictionary, and the source is left unchanged.
			Dictionary<string,JSONNode> newdict = new Dictionary<string, JSONNode>();
			foreach (KeyValuePair<string,JSONNode> kv in jsdict) {
				if (p (kv))
					newdict.Add (kv.Key, kv.Value);
			}
			return newdict;
		}
		/// <summary>
		/// Returns the routers whose exact type is the given type.
		/// </summary>
		/// <returns>The routers of the type.</returns>
		/// <param name="t">Type.</param>
		public static List<Router> OfType(this List<Router> list ,Type t){
			var rl = new List<Router>();
			foreach(var r in list){
				// The exact type is compared, so instances of subclasses of t are left out.
				if(r.GetType()==t) rl.Add(r);
			}
			return rl;
		}	
		/// <summary>
		/// An any function that returns the first matched value
		/// not a boolean value
		/// </summary>
		/// <returns>The any.</returns>
		/// <param name="lst">Lst.</param>
		/// <param name="p">P.</param>
		public static Eigrpv6 Any(this List<Router> lst, Predicate<Eigrpv6> p) {
			// foreach casts each Router to Eigrpv6, so every element must be one.
			foreach (Eigrpv6 v in lst) {
				if (p (v))
					return v;
			}
			return null;
		}
		public static int Count(this string str,Predicate<char> p){
			int i = 0;
			foreach (char c in str) {
				if (p (c))
					i++;
			}
			return i;
		}
		/// <summary>
		///  Returns the routes of the list without duplicates,
		///  where duplicates are judged by the given comparer.
		/// </summary>
		/// <returns>The distinct.</returns>
		/// <param name="list">List.</param>
		/// <param name="c">Comparer.</param>
		public static List<IPRoute> Distinct(this List<IPRoute> list, IPRouteEqualityComparer c){
			var reslist = new List<IPRoute> ();
			foreach (var r in list) {
				var item = r;
				// The first of each group of equal routes is kept, in list order, so [A,B,A'] with
				// A equal to A' gives [A,B].
				if (reslist.Find (mc => c.Equals (item, mc)) == null)
					reslist.Add (item);
			}
			return reslist;
		}
		public static string keyForValue(this Dictionary<string, int> dict, int k){
			foreach (var keyval in dict) {
				// Returns the first key in enumeration order whose value is k, or null if no value
				// matches.
				if (keyval.Value == k)
					return keyval.Key;
			}
			return null;
		}
		public static void AddRange(this List<Interface> lst,List<Ethernet> otherlst){
			foreach (var c in otherlst)
				lst.Add (c);
		}
		public static void AddRange(this List<Interface> lst,List<Serial> otherlst){
			foreach (var c in otherlst)
				lst.Add (c);
		}
		public static void AddRange(this List<Interface> lst,List<Tunnel> otherlst){
			foreach (var c in otherlst)
				lst.Add (c);
		}
		public static void _dummy_method_for_type_hinting () {
		}
	}
}
