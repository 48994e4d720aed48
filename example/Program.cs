// Does the engine's part and no more: makes the nodes, sets their exported values as a scene
// would, runs frames while it holds the typed actions and prints what is shown.
using System;
using System.Globalization;
using System.Linq;
using Game;
using Game.Graphics;
using Game.Graphics.Animation;
using Godot;

/// <summary>
/// Holds one of each node the game uses and drives them the way the engine would: the constructor
/// sets them up, Hold runs frames and ToString reports the state.
/// </summary>
public class Scene
{
	public readonly PlayerController Player = new();
	public readonly Sprite2D Sprite = new();
	public readonly Sprite2D Sheet = new();
	public readonly TemporaryPlayerAnimationHandler SheetHandler = new();
	public readonly CameraController Camera = new();
	/// <summary>
	/// Every callback runs in this array's order, so the player moves in each frame before the
	/// other nodes are processed.
	/// </summary>
	private readonly Node[] nodes;

	public Scene()
	{
		PlayerAnimationHandler animation = new();
		// Set finds the member by name through reflection, whatever its access, so a name that
		// matches nothing changes nothing.
		Player.Set("speed", 100f);
		animation.Set("drawSprite", Sprite);
		animation.Set("idleSpriteN", Texture("idleN"));
		animation.Set("idleSpriteS", Texture("idleS"));
		animation.Set("idleSpriteWE", Texture("idleWE"));
		animation.Set("walkSpritesN", Walk("walkN"));
		animation.Set("walkSpritesS", Walk("walkS"));
		animation.Set("walkSpritesWE", Walk("walkWE"));
		SheetHandler.Set("targetSprite", Sheet);
		SheetHandler.Set("idleFrameDelay", 0.5f);
		SheetHandler.Set("walkFrameDelay", 0.1f);
		nodes = new Node[] { Player, Sprite, animation, Sheet, SheetHandler, Camera };
		// Every node enters the tree before any node gets _Ready, so InstanceManager.Player is
		// already set when the others ready.
		foreach (Node node in nodes)
			node._EnterTree();
		foreach (Node node in nodes)
			node._Ready();
	}

	private static Texture2D Texture(string name) => new() { ResourceName = name };
	/// <summary>
	/// For example, "walkWE" gives textures named walkWE0 to walkWE3.
	/// </summary>
	private static Texture2D[] Walk(string name) => Enumerable.Range(0, 4).Select(i => Texture(name + i)).ToArray();

	/// <summary>
	/// Presses the actions, runs that many seconds of 1/60 s frames, then releases them.
	/// </summary>
	public void Hold(double seconds, params string[] actions)
	{
		foreach (string action in actions)
			Input.ActionPress(action);
		// The frame count is seconds × 60, rounded: 0.1 gives 6 frames and 1.0/60 gives 1.
		for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
		{
			// All physics steps run before any _Process, so each _Process sees this frame's new
			// player position.
			foreach (Node node in nodes)
				node._PhysicsProcess(1.0 / 60);
			foreach (Node node in nodes)
				node._Process(1.0 / 60);
		}
		foreach (string action in actions)
			Input.ActionRelease(action);
	}

	/// <summary>
	/// The texture shows as "none" until the sprite has one.
	/// </summary>
	public override string ToString() =>
		$"player={Player.Position} anim={Player.AnimStatus} texture={Sprite.Texture?.ResourceName ?? "none"} flipH={Sprite.FlipH} camera={Camera.Position} debug={Player.DebugAnimStatus} frame={Sheet.FrameCoords}";

	public static void Main()
	{
		Scene scene = new();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// The last word gives the seconds and any earlier words name actions, so "ui_up
			// ui_right 0.5" holds both for 30 frames. An empty line or a non-number leaves the
			// scene untouched.
			if (words.Length == 0 || !double.TryParse(words[^1], CultureInfo.InvariantCulture, out double seconds))
			{
				Console.WriteLine("expected: [actions] seconds");
				continue;
			}
			// A line with only a number holds no actions, so the player just idles.
			scene.Hold(seconds, words[..^1]);
			Console.WriteLine(scene);
		}
	}
}
