/*
 * String constants used as Facebook app event names; GameAN.LogEvent sends one with a value of 1,
 * as it does for ON_GAME_START after the SDK initializes.
 */
using UnityEngine;

public class FBEvent
{
	public const string ON_GAME_START = "ON_GAME_START";
	public const string ON_LEVEL_START = "ON_LEVEL_START";
	public const string ON_CLICK_REVIVE = "ON_CLICK_REVIVE";
	/// <summary>
	/// The string that is sent ends in _VIDEO, which the constant's name does not.
	/// </summary>
	public const string ON_FINISH_REVIVE = "ON_FINISH_REVIVE_VIDEO";
	public const string ON_FAILED = "ON_FAILED";
	public const string ON_SHOW_PASSED = "ON_SHOW_PASSED";
	public const string ACHIEVE_LEVEL_5 = "ACHIEVE_LEVEL_5";
	public const string ACHIEVE_LEVEL_10 = "ACHIEVE_LEVEL_10";
	public const string ACHIEVE_LEVEL_20 = "ACHIEVE_LEVEL_20";
	public const string ACHIEVE_LEVEL_50 = "ACHIEVE_LEVEL_50";
	public const string ACHIEVE_LEVEL_100 = "ACHIEVE_LEVEL_100";
}
