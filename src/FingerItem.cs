using System;
using UnityEngine;

/// <summary>
/// チュートリアルの指: points at the spot a step teaches and bobs to draw the eye
/// </summary>
public class FingerItem : MonoBehaviour {

	// Local positions (720x1280 screen, centre origin) for mode 0 the hairs, 1 the aroma button,
	// 2 the aroma popup's buy button, 3 the tonic button, 4 the tonic menu, 5 the first meter button.
	private static readonly float[,] POSITIONS = {
		{ 0f, -100f }, { 120f, -470f }, { -140f, -170f }, { -120f, -470f }, { -250f, -330f }, { 0f, 330f }
	};
	private const float MOVE = 20f;
	private const float SPEED = 4f;

	private Vector3 basePos;
	private float time;

	#region Init
	/// <summary>
	/// Places the finger for the step.
	/// </summary>
	public void Init (int mode) {
		if (mode < 0 || mode >= POSITIONS.GetLength (0)) mode = 0;
		basePos = new Vector3 (POSITIONS [mode, 0], POSITIONS [mode, 1], 0f);
		transform.localPosition = basePos;
		time = 0f;
	}
	#endregion

	void Update () {
		time += Time.deltaTime;
		transform.localPosition = new Vector3 (basePos.x, basePos.y + MOVE * (float)Math.Abs (Math.Sin (time * SPEED)), basePos.z);
	}
}
