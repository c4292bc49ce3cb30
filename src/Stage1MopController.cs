/*
 * Holds inspector-editable lists of GameObjects: MopEV1, nine numbered groups and a boss group. It
 * has no methods and only stores these lists, each starting empty.
 */
using System.Collections.Generic;
using UnityEngine;
using DefineEnum;
public class Stage1MopController : MonoBehaviour {
	public List<GameObject> MopEV1 = new List<GameObject>();
	public List<GameObject> MopGroup1 = new List<GameObject>();
	public List<GameObject> MopGroup2 = new List<GameObject>();
	public List<GameObject> MopGroup3 = new List<GameObject>();
	public List<GameObject> MopGroup4 = new List<GameObject>();
	public List<GameObject> MopGroup5 = new List<GameObject>();
	public List<GameObject> MopGroup6 = new List<GameObject>();
	public List<GameObject> MopGroup7 = new List<GameObject>();
	public List<GameObject> MopGroup8 = new List<GameObject>();
	public List<GameObject> MopGroup9 = new List<GameObject>();
	public List<GameObject> MopGroupBoss = new List<GameObject>();
}
