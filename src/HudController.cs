/*
 * Switches three HUD elements on or off for each screen. The menu, game and game-over layouts all
 * show both scores and differ only in the wind force element, which only the game layout shows.
 */
using UnityEngine;

public class HudController : MonoBehaviour
{
	/// <summary>
	/// Each must be assigned, since the show and hide methods read its gameObject with no null
	/// check.
	/// </summary>
	public Transform hudBestScore;
	public Transform hudCurrentScore;
	public Transform hudWindForce;
	
	public void ShowHudMenu()
	{
		// hud
		ShowHudCurrentScore();
		ShowHudBestScore();
		HideHudWindForce();
	}
	
	public void ShowHudGame()
	{
		// hud
		ShowHudCurrentScore();
		ShowHudBestScore();
		ShowHudWindForce();
	}
	
	/// <summary>
	/// Leaves the same elements visible as ShowHudMenu.
	/// </summary>
	public void ShowGameOver()
	{
		// hide other hud
		ShowHudCurrentScore();
		ShowHudBestScore();
		HideHudWindForce();
	}
	
	public void ShowHudBestScore()
	{
		NGUITools.SetActive(hudBestScore.gameObject, true);
	}
	
	public void HideHudBestScore()
	{
		NGUITools.SetActive(hudBestScore.gameObject, false);
	}
	
	public void ShowHudCurrentScore()
	{
		NGUITools.SetActive(hudCurrentScore.gameObject, true);
	}
	
	public void HideHudCurrentScore()
	{
		NGUITools.SetActive(hudCurrentScore.gameObject, false);
	}
	
	public void ShowHudWindForce()
	{
		NGUITools.SetActive(hudWindForce.gameObject, true);
	}
	
	public void HideHudWindForce()
	{
		NGUITools.SetActive(hudWindForce.gameObject, false);
	}
}
