// Stand-in for NGUI's RealTime: the unscaled time step of a frame.
using UnityEngine;

public static class RealTime {

	public static float deltaTime {
		get { return Player.frameTime; }
	}
}
