/*
 * Shared test plumbing. Test parallelization is disabled because the constructor rewrites static
 * engine and script state that every test reads. The helpers step the engine frame by frame.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew: an empty scene, no stored settings, the scripts' static flags as they start.
public abstract class Scene
{
	protected Scene()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		AdsManager.requests.Clear();
		Time.time = 0;
		Time.deltaTime = 0.02f;
		Screen.width = 800;
		Screen.height = 480;
		Input.acceleration = new Vector3(0, 0, -1);
		Application.loadedLevel = 0;
		Application.quit = false;
		Handheld.activityIndicatorStarted = false;
		Handheld.activityIndicatorStyle = AndroidActivityIndicatorStyle.DontShow;
		menu.isQuit = false;
		HeliInstantiate.isRotateTowardsPlayer = false;
		OrbController.isFire = false;
		AAHeliAI.isWait = false;
		AAHeliAI.isFire = true;
	}

	/// <summary>
	/// Converts seconds into whole frames at the current step. For example, 1 s at 0.02 s per frame
	/// runs 50 frames.
	/// </summary>
	protected static void Run(float seconds) => Example.Frames((int)Math.Round(seconds / Time.deltaTime));

	protected static void Press(KeyCode key)
	{
		// The key is queued as pressed and then one frame runs, so the press is handled before the
		// caller continues.
		Input.keysDown.Add(key);
		Example.Frames(1);
	}

	/// <summary>
	/// Compares whole vectors by the length of their difference rather than component by component.
	/// </summary>
	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
		=> Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
}
