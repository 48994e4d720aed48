/*
 * Checks the player through a full Scene: movement at the set speed, the camera keeping the
 * player's position, and the walk, debug and idle statuses each direction gives.
 */
using System;
using Game.Graphics;
using Game.Graphics.Animation;
using Xunit;

// The scenes share InstanceManager.Player and the held actions.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
	[Fact]
	public void MovesByInputAtSpeed()
	{
		Scene scene = new();
		scene.Hold(1, "ui_right");
		// 60 frames × 100 × 1/60 = 100.
		Assert.Equal(100, scene.Player.Position.X, 0.01);
		Assert.Equal(PlayerAnimationStatus.walkE, scene.Player.AnimStatus);
		scene.Hold(1, "ui_right", "ui_up");
		// The diagonal input is scaled to length 1, so one second still covers 100, not about 141.
		Assert.Equal(100, Math.Sqrt(Math.Pow(scene.Player.Position.X - 100, 2) + Math.Pow(scene.Player.Position.Y, 2)), 0.01);
		scene.Hold(0.1);
		// Up-right walks as walkE because X wins, so stopping gives idleE.
		Assert.Equal(PlayerAnimationStatus.idleE, scene.Player.AnimStatus);
	}

	[Fact]
	public void CameraFollowsPlayer()
	{
		Scene scene = new();
		scene.Hold(0.5, "ui_down", "ui_left");
		Assert.NotEqual(0, scene.Player.Position.Y);
		Assert.Equal(scene.Player.Position, scene.Camera.Position);
	}

	/// <summary>
	/// The diagonals take the horizontal walk and idle, while the debug status names all eight
	/// directions.
	/// </summary>
	[Theory]
	[InlineData("ui_up", "walkN nwalk idleN")]
	[InlineData("ui_up ui_right", "walkE newalk idleE")]
	[InlineData("ui_right", "walkE ewalk idleE")]
	[InlineData("ui_down ui_right", "walkE sewalk idleE")]
	[InlineData("ui_down", "walkS swalk idleS")]
	[InlineData("ui_down ui_left", "walkW swwalk idleW")]
	[InlineData("ui_left", "walkW wwalk idleW")]
	[InlineData("ui_up ui_left", "walkW nwwalk idleW")]
	public void StatusFollowsDirection(string actions, string shown)
	{
		Scene scene = new();
		scene.Hold(0.1, actions.Split(' '));
		string walking = $"{scene.Player.AnimStatus} {scene.Player.DebugAnimStatus}";
		scene.Hold(0.1);
		Assert.Equal(shown, $"{walking} {scene.Player.AnimStatus}");
		// Once no input is held, the debug status is expected to return straight to idle.
		Assert.Equal(DebugPlayerAnimationStatus.idle, scene.Player.DebugAnimStatus);
	}
}
