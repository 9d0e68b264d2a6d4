using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A path of PatrolPoints. cycle loops it, once walks it a single time, neither goes back and forth.
/// </summary>
public class PatrolRoute : MonoBehaviour {
	public bool cycle;
	public bool once;
	public List<PatrolPoint> list = new List<PatrolPoint>();
}
