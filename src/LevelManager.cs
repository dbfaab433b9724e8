/*
 * Holds the scrolling speeds that other classes read as static values, and sets them for the menu,
 * the end sequence and each multiplier level. A per-frame coroutine writes any nonzero override
 * over whatever these setters choose.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour
{
		
		// Initializing the Singleton
		private static LevelManager _instance;
		
		/// <summary>
		/// Found in the scene on first use and cached; null when the scene has none.
		/// </summary>
		public static LevelManager Instance {
				get {
						if (_instance == null)
								_instance = GameObject.FindObjectOfType (typeof(LevelManager)) as LevelManager;
						return _instance;
				}
		}
		
		public static float timeDilation = 1.0f;
		public static float blockPatternSpeed = 0f;
		public static float planeTextureOffsetSpeed = 0.01f;
		public static Vector2 levelConstraints = Vector2.zero;
		public Vector2 setInitialLevelConstraints = Vector2.zero;
		public float blockPatternSpeedOverride;
		public float planeTextureSpeedOverride;
	
		void Start ()
		{
				levelConstraints = setInitialLevelConstraints;
				StartCoroutine ("Debugger");
		}
	
		IEnumerator Debugger ()
		{
				for(;;) {
			
			// Applied every frame, so a nonzero override wins over every setter below; 0 leaves
			// the setters in effect.
			if (planeTextureSpeedOverride != 0) {
								planeTextureOffsetSpeed = planeTextureSpeedOverride;
						}
			
			if (blockPatternSpeedOverride != 0) {
								blockPatternSpeed = blockPatternSpeedOverride;
						}
			
			yield return null;
		}
	}
	
		// Set Speeds For Menu
	
		public void SetMenuSpeed ()
		{
				blockPatternSpeed = 0f;
				planeTextureOffsetSpeed = 0.01f;
		}
	
	public void SetEndGameSpeed ()
		{
				blockPatternSpeed = 600f;
				planeTextureOffsetSpeed = 0.4f;
		}

	public void SetReverseEndGameSpeed ()
		{
				// Only the plane texture reverses; the block pattern speed keeps its last value.
				planeTextureOffsetSpeed = -0.2f;
		}
		
		public void SetSpeedsBasedOnMultiplierLevel (int _multiplier)
		{
				// Practice, basic and super use the same speeds at every multiplier: 425 and
				// 0.238, 500 and 0.28, and 600 and 0.336. Only ultra changes at 9, where blocks
				// slow from 900 to 750 while the texture speeds up from 0.392 to 0.42.
				switch (GameManager.Instance.difficulty) {
				
				case Difficulty.practice:
						if (_multiplier == 9) {
								blockPatternSpeed = 425f;
								planeTextureOffsetSpeed = (0.28f * 0.85f);
						} else {
								blockPatternSpeed = 425f;
								planeTextureOffsetSpeed = (0.28f * 0.85f);
						}
						break;
				
				case Difficulty.basic:
						if (_multiplier == 9) {
								blockPatternSpeed = 500f;
								planeTextureOffsetSpeed = 0.28f;
						} else {
								blockPatternSpeed = 500f;
								planeTextureOffsetSpeed = 0.28f;
						}
						break;
				
				case Difficulty.super:
						if (_multiplier == 9) {
								blockPatternSpeed = 600f;
								planeTextureOffsetSpeed = (0.28f * 1.2f);
						} else {
								blockPatternSpeed = 600f;
								planeTextureOffsetSpeed = (0.28f * 1.2f);
						}
						break;
				
				case Difficulty.ultra:
						if (_multiplier == 9) {
								blockPatternSpeed = 750f;
								planeTextureOffsetSpeed = (0.28f * 1.5f);
						} else {
								blockPatternSpeed = 900f;
								planeTextureOffsetSpeed = (0.28f * 1.4f);
						}
						break;
		}
		}
}
