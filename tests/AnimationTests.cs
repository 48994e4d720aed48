/*
 * Runs a Scene one frame at a time and checks what its two sprites show: the drawn texture and
 * flip, and the sheet's column and row. Frames records one reading per frame, so a test can look
 * at runs and changes across readings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Godot;
using Xunit;

public class AnimationTests
{
	// Runs one frame of 1/60 s at a time with the actions held, recording what each frame shows.
	private static List<T> Frames<T>(Scene scene, int frames, Func<T> shown, params string[] actions)
	{
		List<T> seen = new();
		for (int frame = 0; frame < frames; frame++)
		{
			// Releasing the actions between calls does not matter, because input is read only
			// inside the frames Hold runs.
			scene.Hold(1.0 / 60, actions);
			seen.Add(shown());
		}
		return seen;
	}

	[Fact]
	public void SpriteDrawsWalkFramesAndFacing()
	{
		Scene scene = new();
		scene.Hold(1.0 / 60);
		Assert.Equal("idleS", scene.Sprite.Texture.ResourceName);

		List<string> east = Frames(scene, 30, () => scene.Sprite.Texture.ResourceName, "ui_right");
		// animationTime 0.1 is six frames, or seven where the timer rounds to just above zero.
		Assert.InRange(east.TakeWhile(texture => texture == "walkWE0").Count(), 6, 7);
		// With repeats dropped, the 30 frames show each walk texture once, at about six frames
		// apiece, and then wrap back to walkWE0.
		Assert.Equal(new[] { "walkWE0", "walkWE1", "walkWE2", "walkWE3", "walkWE0" }, east.Where((texture, i) => i == 0 || texture != east[i - 1]));
		Assert.False(scene.Sprite.FlipH);
		// With nothing held, the sprite stays on the idle texture for the side it last faced.
		scene.Hold(0.1);
		Assert.Equal(("idleWE", false), (scene.Sprite.Texture.ResourceName, scene.Sprite.FlipH));

		scene.Hold(0.1, "ui_left");
		Assert.True(scene.Sprite.FlipH);
		scene.Hold(0.1);
		Assert.Equal(("idleWE", true), (scene.Sprite.Texture.ResourceName, scene.Sprite.FlipH));
	}

	[Fact]
	public void SheetFollowsWalk()
	{
		Scene scene = new();
		List<Vector2I> east = Frames(scene, 90, () => scene.Sheet.FrameCoords, "ui_right");
		List<(Vector2I First, Vector2I Second)> steps = east.Zip(east.Skip(1)).Where(pair => pair.First.X != pair.Second.X).ToList();
		Assert.All(east, coords => Assert.Equal(1, coords.Y));
		// Each change moves one column along and wraps from 11 to 0. At 0.1 s per step, 90 frames
		// give at most 15 steps.
		Assert.All(steps, step => Assert.Equal((step.First.X + 1) % 12, step.Second.X));
		Assert.InRange(steps.Count, 12, 15);
		Assert.Contains((new Vector2I(11, 1), new Vector2I(0, 1)), steps);

		scene.Hold(0.2, "ui_up");
		scene.Hold(0.2, "ui_up", "ui_right");
		// A diagonal reached from a north walk is expected on row 3, not row 1.
		Assert.Equal(3, scene.Sheet.FrameCoords.Y);
	}

	[Theory]
	[InlineData("ui_up ui_right", 1)]
	[InlineData("ui_down ui_right", 1)]
	[InlineData("ui_up ui_left", 4)]
	[InlineData("ui_down ui_left", 4)]
	public void SheetShowsDiagonalStartedFromIdle(string actions, int row)
	{
		Scene scene = new();
		scene.Hold(0.1);
		scene.Hold(0.2, actions.Split(' '));
		Assert.Equal(row, scene.Sheet.FrameCoords.Y);
	}

	[Fact]
	public void SheetNeverRepeatsIdleColumn()
	{
		Scene scene = new();
		// Shorter than a frame, so every frame changes the column.
		scene.SheetHandler.Set("idleFrameDelay", 0.001f);
		List<int> columns = Frames(scene, 300, () => scene.Sheet.FrameCoords.X);
		Assert.All(columns.Zip(columns.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
		Assert.All(columns, column => Assert.InRange(column, 0, 4));
		Assert.Contains(0, columns);
	}
}
